using VALBEZA;

/// <summary>
/// Scores what one swap does for the NPC AI, against the skill the NPC is saving for. Energy is
/// worth the monster's factor for its colour per point, and points toward the target count twice;
/// energy past the cap of 32 is worth nothing. Hp changes are worth hpParams percent per point.
/// </summary>
public class PVEAiScore
{
	public enum GemType
	{
		red,
		yellow,
		blue,
		green,
		purple,
	}

	private PVETargetMagicAi.TargetMagicValue targetValue;
	private AIFactorInfo aiInfo;

	public PVEAiScore(PVETargetMagicAi.TargetMagicValue _targetValue)
	{
		targetValue = _targetValue;
		aiInfo = Main.data.readyFight.GetAI();
	}

	/// <summary>
	/// The worth of _count energy of one colour gained by the NPC (_isNpc) or the player. Example:
	/// factor 1.5, NPC at 30 red, target lacking 1 red, 3 red gained: 2 fit under the cap, 1 of them
	/// toward the target, so 1.5 × (2 + 1) = 4.5.
	/// </summary>
	public float GetObtainMagicScore(GemType _type, bool _isNpc, int _count)
	{
		if (_count <= 0)
		{
			return 0;
		}
		PVEDef.Controller side = _isNpc ? PVEDef.Controller.NPC : PVEDef.Controller.PLAYER;
		int room = PVEDef.MAGIC_MAX - Main.scene.fightPVE.data.GetPlayerMagic(side, GetMagicType(_type));
		int gained = _count < room ? _count : (room > 0 ? room : 0);
		int need = _isNpc ? GetTargetLack(_type) : 0;
		int toward = gained < need ? gained : need;
		return GetFactor(_type) * (gained + toward);
	}

	/// <summary>
	/// What a side still lacks of one colour after gaining _count, as a loss (zero or below): for
	/// the NPC against its target skill, for the player against its dearest skill of that colour.
	/// </summary>
	public float GetLoseMagicScore(GemType _type, bool _isNpc, int _count)
	{
		int need = _isNpc ? GetTargetLack(_type) : GetPlayerLack(_type);
		int lack = need - _count;
		if (lack <= 0)
		{
			return 0;
		}
		return -GetFactor(_type) * lack;
	}

	/// <summary>
	/// _hpVariation is recovery minus damage for one side; a loss beyond the side's hp counts only
	/// up to its hp. Example: hpParams 10, -300 on a side with 200 hp gives -20.
	/// </summary>
	public float GetLifeScore(int _hpVariation, bool _isNpc)
	{
		PVEDef.PlayerData data = Main.scene.fightPVE.data.GetPlayerData(_isNpc ? PVEDef.Controller.NPC : PVEDef.Controller.PLAYER);
		if (_hpVariation < -data.hp)
		{
			_hpVariation = -data.hp;
		}
		return _hpVariation * (float)aiInfo.hpParams / 100f;
	}

	/// <summary>
	/// The colour codes PVEData uses: 0 red, 1 blue, 2 yellow, 3 green, 9 purple.
	/// </summary>
	private int GetMagicType(GemType _type)
	{
		switch (_type)
		{
			case GemType.red: return DefGem.TYPE_RED;
			case GemType.blue: return DefGem.TYPE_BLUE;
			case GemType.yellow: return DefGem.TYPE_YELLOW;
			case GemType.green: return DefGem.TYPE_GREEN;
			default: return (int)DefFight.COLOR.PURPLE;
		}
	}

	/// <summary>
	/// The monster's factor for the colour.
	/// </summary>
	private float GetFactor(GemType _type)
	{
		switch (_type)
		{
			case GemType.red: return (float)aiInfo.redMagicFactor;
			case GemType.blue: return (float)aiInfo.blueMagicFactor;
			case GemType.yellow: return (float)aiInfo.yellowMagicFactor;
			case GemType.green: return (float)aiInfo.greenMagicFactor;
			default: return (float)aiInfo.purpleMagicFactor;
		}
	}

	private int GetTargetLack(GemType _type)
	{
		switch (_type)
		{
			case GemType.red: return targetValue.redCount;
			case GemType.blue: return targetValue.blueCount;
			case GemType.yellow: return targetValue.yellowCount;
			case GemType.green: return targetValue.greenCount;
			default: return targetValue.purpleCount;
		}
	}

	private int GetPlayerLack(GemType _type)
	{
		PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
		int energy = Main.scene.fightPVE.data.GetPlayerMagic(PVEDef.Controller.PLAYER, GetMagicType(_type));
		int lack = 0;
		if (playerData.skillDataList != null)
		{
			for (int i = 0; i < playerData.skillDataList.Count; i++)
			{
				DefSkill.SkillData skillData = Main.config.skill.GetSkillData(playerData.skillDataList[i].ID);
				int cost = GetCost(skillData, _type);
				if (cost - energy > lack)
				{
					lack = cost - energy;
				}
			}
		}
		return lack;
	}

	private int GetCost(DefSkill.SkillData _skillData, GemType _type)
	{
		switch (_type)
		{
			case GemType.red: return _skillData.red;
			case GemType.blue: return _skillData.blue;
			case GemType.yellow: return _skillData.yellow;
			case GemType.green: return _skillData.green;
			default: return _skillData.purple;
		}
	}
}
