/*
 * Data shapes for a battle drop: an id and name with a list of item ids and counts.
 */
using System.Collections.Generic;

public class DefBattleDrop
{
	public DefBattleDrop()
	{
	}
	
	public struct BattleDropData
	{
		public int dropId;
		public string dropName;
		public List<DropDetail> dropDetailList;
	}
	
	public struct DropDetail
	{
		public int dropItemId;
		public int dropCount;
	}
}
