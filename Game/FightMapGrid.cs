using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// One battle-map cell, located by col and row.
/// </summary>
public class FightMapGrid{	
	
	public int col;						//移动到该格子的 列
	public int row;						//移动到该格子的 行
	public DefChapter.BattlePathData pathData;//用于A *寻路算法
	
	public FightMapGrid(){
		Init();
	}
	
	private void Init(){
	}

	public void Destroy(){
	}
}//FightMapGrid	
