/*
 * Holds a drop rule row: id, type, description and a list of battle ids.
 */
using System.Collections.Generic;

public class DefDrop
{
	public DefDrop()
	{
	}
	
	public struct DropData
	{
		public int ID;
		public int type;
		public string des;
		public List<int> battleIDList;
	}
}
