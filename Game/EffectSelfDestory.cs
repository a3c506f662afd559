/*
 * Destroys its own GameObject LifeTime seconds after Start; DestorySelf can also be called sooner.
 */
using UnityEngine;

public class EffectSelfDestory : MonoBehaviour {

	public float LifeTime;
	
	void Start () {
		Invoke("DestorySelf", LifeTime);
	}
	
	public void DestorySelf() // 游戏结束调用这个方法 ，销毁自己
	{
		Destroy(gameObject);
		
	}
}
