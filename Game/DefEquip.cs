/*
 * Holds equipment codes and config shapes: equipment items, strengthen stats and costs, suits, and
 * suit effects. Types and qualities use small codes, with TYPE_ALL and QUALITY_ALL set far above
 * them.
 */
using System.Collections.Generic;

public class DefEquip
{
    /// <summary>
    /// TYPE_ALL, 1000, lies outside the slot codes 1 to 4, so it equals none of them.
    /// </summary>
    public const int TYPE_ALL = 1000;
    public const int TYPE_WEAPON = 1;
    public const int TYPE_SHOES = 4;
    public const int TYPE_HEAD = 3;
    public const int TYPE_CLOTH = 2;

    /// <summary>
    /// QUALITY_ALL, 10000, likewise lies outside the quality codes 1 to 5.
    /// </summary>
    public const int QUALITY_ALL = 10000;
    public const int QUALITY_W = 1;
    public const int QUALITY_G = 2;
    public const int QUALITY_B = 3;
    public const int QUALITY_P = 4;
	public const int QUALITY_O = 5;
	
	/// <summary>
	/// Suit buff target codes, player 1 and NPC 2.
	/// </summary>
	public const int SUIT_BUFF_TARGET_PLAYER = 1;
    public const int SUIT_BUFF_TARGET_NPC = 2;

    public DefEquip()
    {		
	}

    /// <summary>
    /// Stats appear twice: atk, hp, morale and doubleHit as int or float, and dAtk, dHp, dMorale
    /// and dDoubleHit as double.
    /// </summary>
    public struct EquipData
    {
        public int ifGet;
        public sbyte current;
        public string pID;
        public int bagIndex;
        public int ID;
        public string name;
        public string des;
		public sbyte career;
        public int level;
        public int useLevel;
        public int maxLevel;
        public int icoMan;
        public int icoWoman;
        public int vip;
        public int type;
        public int quality;
        public int sellSliver;
        public int sellGold;
        public int atk;
        public int hp;
        public float doubleHit;
        public int morale;
        public List<int> buffIDList;
        public int suit;
        public string icon;
        public short strengthen;
        public double dAtk;
        public double dHp;
        public double dMorale;
        public double dDoubleHit;
        public string ico;
        public int isCompose;
        public int equipItemId;
		public string qualityDes;
		public string typeDes;
		public string itemDes;
        public int orderIndex;
		public int recommendId;
    }

	/// <summary>
	/// Each row carries a quality and type with float stat values and silver, gold and count.
	/// </summary>
	public struct EquipStrengthenData
	{
		public int quality;
		public int type;
		public float atk;
		public float doubleHit;
		public float hp;
		public float morale;
		public int silver;
		public int gold;
		public int count;
	}

	//装备强化
	public struct EquipStrengthenSpendData
	{
		public int ID;
		public int level;
		public int silver;
	}

	//装备套装
	public struct EquipSuitData
	{
		public int ID;
		public int weapon;
		public int cloth;
		public int shoes;
		public int head;
		public string des2;
		public int valueType2;
		public int value2;
		public int addType2;
		public int buffID2;
		public int buffTarget2;
		public string des3;
		public int valueType3;
		public int value3;
		public int addType3;
		public int buffID3;
		public int buffTarget3;
		public string des4;
		public int valueType4;
		public int value4;
		public int addType4;
		public int buffID4;
		public int buffTarget4;
	}

	//套装效果
	public struct EquipSuitBuffData
	{
		public int ID;  //套装ID
		public int count;  //达到件数
		public int buffID; //Buffid
		public int buffTarget; //Buff作用对象	
	}
}
