using System.Collections.Generic;
using ProtocolClient;
using VALBEZA;

/// <summary>
/// The fight about to start (Main.data.readyFight): a PvE stage from SC_PlayStage, or a PvP match
/// from SC_PvPMatch / SC_PvPMatchStart / SC_GameStart. The fight scenes read it through the
/// getters, which combine what was stored with Main.config's tables.
/// </summary>
public class DataReadyFight
{
	/// <summary>
	/// Seconds left before the first PvP turn (from SC_GameTurn while the fight scene loads).
	/// </summary>
	public int pvpCountDownTime = 0;

	private bool isPVP = false;
	private int battleID = 0;
	private long instanceId = 0;
	private MonsterInfo monsterInfo;
	private Instance pvpInstance;
	private PlayerInfo pvpSelf;
	private PlayerInfo pvpEnemy;
	private Cell[] pvpGemArray;
	private int firstActive = 0;

	public DataReadyFight()
	{
	}

	/// <summary>
	/// A stage was granted: keep it and go to the PvE scene.
	/// </summary>
	public void SetBattleData(SC_PlayStage _buff)
	{
		isPVP = false;
		battleID = _buff.stageId;
		instanceId = _buff.instanceId;
		monsterInfo = _buff.monsterInfo;
		Main.scene.ChangeSceneState(DefScene.SceneState.PVE);
	}

	/// <summary>
	/// An opponent was found: the PvP page shows it and counts down.
	/// </summary>
	public void MatchComplete(SC_PvPMatch _buff)
	{
		Main.scene.ui.pagePvp.PvpDontCancel(_buff.target.iconId, _buff.target.name);
	}

	public void MatchStart(SC_PvPMatchStart _buff)
	{
		isPVP = true;
		battleID = 0;
		monsterInfo = null;
		pvpInstance = _buff.instance;
		instanceId = pvpInstance.id;
		pvpSelf = _buff.self;
		pvpEnemy = _buff.target;
	}

	/// <summary>
	/// The board and the first player arrived: go to the fight scene.
	/// </summary>
	public void PvpStart(SC_GameStart _buff)
	{
		isPVP = true;
		instanceId = _buff.instanceId;
		pvpGemArray = _buff.list;
		firstActive = _buff.nextPlayer;
		Main.scene.ChangeSceneState(DefScene.SceneState.FIGHT);
	}

	public bool IsPVP()
	{
		return isPVP;
	}

	public long GetInstanceId()
	{
		return instanceId;
	}

	/// <summary>
	/// The stage's config row; a PvP match has none (ID 0).
	/// </summary>
	public DefChapter.BattleData GetBattleData()
	{
		return Main.config.chapter.GetBattleData(battleID);
	}

	/// <summary>
	/// The board paths of the stage, or of the PvP map; null when the config has none.
	/// </summary>
	public List<DefChapter.BattlePathData> GetBattlePathData()
	{
		string name = isPVP ? pvpInstance.mapName : GetBattleData().path;
		return Main.config.chapter.GetBattlePathData(name);
	}

	/// <summary>
	/// The stage's starting board (gemStart), null when the config has none.
	/// </summary>
	public List<DefGem.GemStartData> GetGemStartData()
	{
		return Main.config.gem.GetStartData(GetBattleData().gemStart);
	}

	public Cell[] GetPVPGemStartArray()
	{
		return pvpGemArray;
	}

	/// <summary>
	/// The role id of the player who moves first.
	/// </summary>
	public int GetFirstActive()
	{
		return firstActive;
	}

	/// <summary>
	/// The monster's AI factors that the server sent with the stage.
	/// </summary>
	public AIFactorInfo GetAI()
	{
		return monsterInfo != null ? monsterInfo.ai : null;
	}

	/// <summary>
	/// PvE: the config monster (the stage's boss when the server sent none) with the server's
	/// name, stats and skills. PvP: the opponent.
	/// </summary>
	public DefMonster.MonsterData GetMonsterData()
	{
		if (isPVP)
		{
			return GetPvpEnemyData();
		}
		int id = monsterInfo != null ? monsterInfo.id : GetBattleData().bossID;
		DefMonster.MonsterData data = Main.config.chapter.GetMonsterData(id);
		data.ID = id;
		if (monsterInfo != null)
		{
			data.type = monsterInfo.type;
			data.des = monsterInfo.desc;
			data.atk = monsterInfo.atk;
			data.hp = monsterInfo.hp;
			if (monsterInfo.skills != null)
			{
				data.skillArray = monsterInfo.skills;
			}
		}
		return data;
	}

	/// <summary>
	/// The own side of a PvP match as the server sent it.
	/// </summary>
	public DefFight.FightPlayerData GetPvpSelfData()
	{
		DefFight.FightPlayerData data = new DefFight.FightPlayerData();
		data.player = DefFight.Controller.PLAYER;
		data.userID = pvpSelf.role.id;
		data.playerName = pvpSelf.role.name;
		data.headIcon = pvpSelf.role.iconId.ToString();
		data.hp = (int)pvpSelf.properties.hp;
		data.totalHp = data.hp;
		data.attack = (int)pvpSelf.properties.atk;
		data.oAttack = data.attack;
		data.speed = (int)pvpSelf.properties.morale;
		data.doubleHit = (float)pvpSelf.properties.doubleAtk;
		return data;
	}

	/// <summary>
	/// The PvP opponent in the monster form the fight reads; skills with their levels side by side.
	/// </summary>
	private DefMonster.MonsterData GetPvpEnemyData()
	{
		DefMonster.MonsterData data = new DefMonster.MonsterData();
		data.ID = pvpEnemy.role.id;
		data.des = pvpEnemy.role.name;
		data.headRes = pvpEnemy.role.iconId.ToString();
		data.pvpPoint = pvpEnemy.role.pvpPoint;
		data.atk = pvpEnemy.properties.atk;
		data.hp = pvpEnemy.properties.hp;
		data.doubleHit = pvpEnemy.properties.doubleAtk;
		data.morale = pvpEnemy.properties.morale;
		List<int> skills = new List<int>();
		List<int> levels = new List<int>();
		if (pvpEnemy.skills != null)
		{
			foreach (SkillSlot slot in pvpEnemy.skills)
			{
				if (slot.skill != null)
				{
					skills.Add(slot.skill.skillId);
					levels.Add(slot.skill.skillLevel);
				}
			}
		}
		data.skillArray = skills.ToArray();
		data.skillLevelArray = levels.ToArray();
		return data;
	}
}
