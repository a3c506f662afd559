/*
 * Builds the list of map cells for a battle from the prepared path data. The cells are filled row
 * by row on an 8 by 8 grid, so entry 10 becomes row 1, column 2. Filling stops when the data runs
 * out, and any entries past 64 are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
public class FightMap {
	List<FightMapGrid> gridList = new List<FightMapGrid>();

	public FightMap() {
		Init();
	}

	void Init() {
		// 添加地图格子
		int index = 0;
		List<DefChapter.BattlePathData> pathDataList = Main.data.readyFight.GetBattlePathData();
		if( pathDataList != null ) {
			for( int i = 0 ; i < 8 ; i ++ ) {
				for( int j = 0 ; j < 8 ; j ++ ) {
					if( index < pathDataList. Count ) {
						FightMapGrid grid = new FightMapGrid();
						grid.col = j;
						grid.row = i;
						grid.pathData = pathDataList[ index];
						index ++;
						gridList.Add( grid );
					}
				}
			}
		}
	}

	public void Destroy() {
	}

	public void Run( float _time ) {
	}
}
