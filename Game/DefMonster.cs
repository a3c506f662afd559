/*
 * One monster stat row. It holds a level and an int fight value, and it keeps attack, HP,
 * double-hit and morale as doubles. Three int arrays hold skills, skill levels and equipment, and
 * the row also carries resource names and a PvP point value.
 */
using UnityEngine;
using VALBEZA;

public class DefMonster
{
	public DefMonster()
	{
	}
	
	public struct MonsterData {
		public int ID;                      
		public int battleID;                   
		public string des;                 
		public sbyte type;
		public short level;
		public int fight;             
		public double atk;
		public double hp;           
		public double doubleHit;            
		public double morale;
		public int[] skillArray;
		public int[] skillLevelArray;
		public int[] equipArray;
		public string headRes;            
		public string res;
        public int pvpPoint;
	}

}
