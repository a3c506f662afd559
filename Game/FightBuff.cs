/*
 * Holds only a casting flag that starts false; the constructor calls an empty Init, and Destroy
 * and Run do nothing.
 */
using UnityEngine;

public class FightBuff
{
    // 构造函数
	public FightBuff()
    {
        Init();
    }

    //初始化
    void Init()
    {
        
    }

    //销毁
    public void Destroy()
    {
      
    }

	public void Run (float _time) {
		
	}

    public bool isBuffCasting = false; // 技能是否正在施放
}
