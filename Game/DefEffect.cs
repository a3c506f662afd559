/*
 * Describes skill and buff effects: start effects for each side, timed casting steps with float
 * parameters, and sound cues. It also holds a per-level record of target sides and column, row and
 * gem lists.
 */
using ProtocolClient;
using VALBEZA;
using System.Collections.Generic;

public class DefEffect
{
    public const int TYPE_SKILL = 1;
	public const int TYPE_BUFF = 2;

	/// <summary>
	/// Members take the default values 0 to 3 in order, so NULL is 0 and ALL is 3.
	/// </summary>
	public enum TARGET
	{
		NULL,
		PLAYER,
		NPC,
		ALL,	
	}

    public DefEffect()
    {
    }

    public struct EffectData
    {
        public int ID;
		public int type;
		public float skillStartTime;
		public string myStartEffect;
		public string enemyStartEffect;
		public List<EffectCasting> startCastingList;
		public List<EffectCasting> castingList;
        public List<EffectSoundData> soundList;
    }

    public struct SkillBuffEffectData
    {
        public int ID;
        public int level;
		public int type;
		public TARGET player;
		public TARGET target;
		public List<int> colList;
		public List<int> rowList;
        public List<GemData> gemList;
    }

    public struct EffectCasting
    {
        public string function;
		public string effectName;
        /// <summary>
        /// Parameters are float here, unlike DefBuff's int parameter lists.
        /// </summary>
        public List<float> parList;
    }

	public struct EffectSoundData
	{
		public string soundName;
		public float time;
	}

    public struct GemData
    {
        public int col;
        public int row;
    }

}
