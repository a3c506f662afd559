/*
 * Constants and records for guide steps. TYPE_ values classify a step and PAGE_ values name a
 * screen. GuideData holds a step's text, x/y offsets, target object name, relink settings, a
 * round, and two Vector2 lists for move targets and gems. TipsData is one line of tip text with a
 * group number.
 */
using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

public class DefGuide
{
    public const int TYPE_TIP = 1;
    public const int TYPE_DRAG_GEM = 2;
    public const int TYPE_DRAG_SKILL = 3;
    public const int TYPE_POINT = 4;
    public const int TYPE_DES = 5;
    public const int TYPE_NPC_HP = 6;

	public const int PAGE_SHOP = 1;
    public const int PAGE_SKILL = 2;
    public const int PAGE_PVP = 3;
	public const int PAGE_PVE = 4;
	public const int PAGE_FIGHT = 5;
	public const int PAGE_GAME_OVER = 6;
	
    public struct GuideData
    {
		public int ID;
		public int connectID;
		public string des;
		public int type;
		public int offsetX;
		public int offsetY;
		public int page;
		public string targetName;
		public int desTipLocation;
		public string tipDes;
		public int relinkType;
		public int relinkValue;
		public List<Vector2> moveTargetList;
		public List<Vector2> gemList;
		public int round;
		public string tips;
        public string tipPicName;
    }


    public struct TipsData
    {
        public int ID;
        public int group;
        public string des;
    }

}
