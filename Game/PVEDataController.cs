/// <summary>
/// Collects the health and energy changes produced during a fight and applies them to both sides at
/// once, then reports on them. Gem, skill, buff and defense events are recorded into separate
/// lists. Settlement first fires a fixed set of buff triggers, then totals each list per side,
/// takes defense off the damage, and writes the new hp and energy values back through
/// Main.scene.fightPVE.data. The lists persist until Clear is called. Callers are expected to
/// record events, call Settlement, then call Clear. ExchangeMagicIMD, AddDelectCount and
/// AddActiveCount are the exceptions: they write the stored player data straight away instead of
/// queuing anything.
/// </summary>
public class PVEDataController
{
	/// <summary>
	/// Every list below holds PVEDef.DataChange entries tagged with a target side. Only the entries
	/// aimed at PLAYER or NPC affect Settlement, and nothing is removed except by Clear.
	/// </summary>
	private System.Collections.Generic.List<PVEDef.DataChange> gemDamageList = new System.Collections.Generic.List<PVEDef.DataChange>();
	private System.Collections.Generic.List<PVEDef.DataChange> skillDamageList = new System.Collections.Generic.List<PVEDef.DataChange>();
	private System.Collections.Generic.List<PVEDef.DataChange> buffDamageList = new System.Collections.Generic.List<PVEDef.DataChange>();
	/// <summary>
	/// Recovery lists are added to hp in Settlement without any reduction by defense.
	/// </summary>
	private System.Collections.Generic.List<PVEDef.DataChange> gemRecoveryList = new System.Collections.Generic.List<PVEDef.DataChange>();
	private System.Collections.Generic.List<PVEDef.DataChange> skillRecoveryList = new System.Collections.Generic.List<PVEDef.DataChange>();
	private System.Collections.Generic.List<PVEDef.DataChange> buffRecoveryList = new System.Collections.Generic.List<PVEDef.DataChange>();
	/// <summary>
	/// The three add-magic lists, and the two reduce-magic lists after them, are split per colour
	/// by gemType when they are totalled. A gemType outside 0, 1, 2, 3 and 9 is recorded but never
	/// reaches any energy value.
	/// </summary>
	private System.Collections.Generic.List<PVEDef.DataChange> gemAddMagicList = new System.Collections.Generic.List<PVEDef.DataChange>();
	private System.Collections.Generic.List<PVEDef.DataChange> skillAddMagicList = new System.Collections.Generic.List<PVEDef.DataChange>();
	private System.Collections.Generic.List<PVEDef.DataChange> buffAddMagicList = new System.Collections.Generic.List<PVEDef.DataChange>();
	private System.Collections.Generic.List<PVEDef.DataChange> skillReduceMagicList = new System.Collections.Generic.List<PVEDef.DataChange>();
	private System.Collections.Generic.List<PVEDef.DataChange> buffReduceMagicList = new System.Collections.Generic.List<PVEDef.DataChange>();
	/// <summary>
	/// Filled only by SkillUseMagic. Each entry is the cost in one colour of one skill cast, and
	/// Settlement subtracts it from that colour's energy.
	/// </summary>
	private System.Collections.Generic.List<PVEDef.DataChange> skillUseMagicList = new System.Collections.Generic.List<PVEDef.DataChange>();
	/// <summary>
	/// Each entry carries a value for one side and no ID. Settlement sums these per side into a
	/// single defense figure.
	/// </summary>
	private System.Collections.Generic.List<PVEDef.DataChange> defenseList = new System.Collections.Generic.List<PVEDef.DataChange>();

	public PVEDataController()
	{
		this.Init();
	}

	private void Init()
	{
	}

	public void Destroy()
	{
	}

	/// <summary>
	/// Always appends a new entry, so two gem hits on the same target stay as two entries. The
	/// entry is stamped with type 2, the same code that GetDamage uses as _changeType to select gem
	/// totals only.
	/// </summary>
	public void GemDamage(PVEDef.Controller _target, int _value, int _gemType, int _ID)
	{
		PVEDef.DataChange dataChange = new PVEDef.DataChange();
		dataChange.type = 2;
		dataChange.target = _target;
		dataChange.ID = _ID;
		dataChange.value = _value;
		dataChange.gemType = _gemType;
		this.gemDamageList.Add(dataChange);
	}

	/// <summary>
	/// Merges repeated hits of one skill on one target into a single entry. Example:
	/// SkillDamage(NPC, 10, 7) followed by SkillDamage(NPC, 5, 7) leaves one entry with value 15.
	/// </summary>
	public void SkillDamage(PVEDef.Controller _target, int _value, int _skillID)
	{
		for (int i = 0; i < this.skillDamageList.Count; i++)
		{
			// A match needs the same target and the same skill ID. The first match found is
			// updated and the search stops.
			if (this.skillDamageList[i].target == _target && this.skillDamageList[i].ID == _skillID)
			{
				// The element is read out, changed and stored back at index i, so the change
				// sticks even if DataChange is a value type.
				PVEDef.DataChange dataChange = this.skillDamageList[i];
				dataChange.value += _value;
				this.skillDamageList[i] = dataChange;
				return;
			}
		}
		// Reached only when no entry matched, which includes the case of an empty list.
		this.SkillNewDamage(_target, _value, _skillID);
	}

	/// <summary>
	/// Stamped with type 1, which matches the _changeType 1 that GetDamage uses to select skill
	/// totals.
	/// </summary>
	private void SkillNewDamage(PVEDef.Controller _target, int _value, int _skillID)
	{
		PVEDef.DataChange dataChange = new PVEDef.DataChange();
		dataChange.type = 1;
		dataChange.target = _target;
		dataChange.ID = _skillID;
		dataChange.value = _value;
		this.skillDamageList.Add(dataChange);
	}

	/// <summary>
	/// Buff entries are never merged. In Settlement each one has the defense subtracted on its own,
	/// so keeping them separate changes the result.
	/// </summary>
	public void BuffDamage(PVEDef.Controller _target, int _value, int _buffID)
	{
		PVEDef.DataChange dataChange = new PVEDef.DataChange();
		dataChange.type = 4;
		dataChange.target = _target;
		dataChange.ID = _buffID;
		dataChange.value = _value;
		this.buffDamageList.Add(dataChange);
	}

	/// <summary>
	/// Works like GemDamage but fills the recovery list, which Settlement adds to hp rather than
	/// subtracting.
	/// </summary>
	public void GemRecovery(PVEDef.Controller _target, int _value, int _gemType, int _ID)
	{
		PVEDef.DataChange dataChange = new PVEDef.DataChange();
		dataChange.type = 2;
		dataChange.target = _target;
		dataChange.ID = _ID;
		dataChange.value = _value;
		dataChange.gemType = _gemType;
		this.gemRecoveryList.Add(dataChange);
	}

	/// <summary>
	/// Uses the same merge rule as SkillDamage, matching on target and skill ID.
	/// </summary>
	public void SkillRecovery(PVEDef.Controller _target, int _value, int _skillID)
	{
		for (int i = 0; i < this.skillRecoveryList.Count; i++)
		{
			if (this.skillRecoveryList[i].target == _target && this.skillRecoveryList[i].ID == _skillID)
			{
				PVEDef.DataChange dataChange = this.skillRecoveryList[i];
				dataChange.value += _value;
				this.skillRecoveryList[i] = dataChange;
				return;
			}
		}
		this.SkillNewRecovery(_target, _value, _skillID);
	}

	private void SkillNewRecovery(PVEDef.Controller _target, int _value, int _skillID)
	{
		PVEDef.DataChange dataChange = new PVEDef.DataChange();
		dataChange.type = 1;
		dataChange.target = _target;
		dataChange.ID = _skillID;
		dataChange.value = _value;
		this.skillRecoveryList.Add(dataChange);
	}

	public void BuffRecovery(PVEDef.Controller _target, int _value, int _buffID)
	{
		PVEDef.DataChange dataChange = new PVEDef.DataChange();
		dataChange.type = 4;
		dataChange.target = _target;
		dataChange.ID = _buffID;
		dataChange.value = _value;
		this.buffRecoveryList.Add(dataChange);
	}

	/// <summary>
	/// Records nothing while IsNoMagic reports the no-magic state. That state is read for the
	/// current player, not for _target.
	/// </summary>
	public void GemAddMagic(PVEDef.Controller _target, int _value, int _gemType, int _ID)
	{
		if (this.IsNoMagic())
		{
			return;
		}
		PVEDef.DataChange dataChange = new PVEDef.DataChange();
		dataChange.type = 2;
		dataChange.target = _target;
		dataChange.ID = _ID;
		dataChange.value = _value;
		dataChange.gemType = _gemType;
		this.gemAddMagicList.Add(dataChange);
	}

	/// <summary>
	/// Merges on target, skill ID and gemType together. The same skill giving red and then blue
	/// therefore keeps two entries, while giving red twice keeps one entry holding the sum.
	/// </summary>
	public void SkillAddMagic(PVEDef.Controller _target, int _value, int _gemType, int _skillID)
	{
		if (this.IsNoMagic())
		{
			return;
		}
		for (int i = 0; i < this.skillAddMagicList.Count; i++)
		{
			if (this.skillAddMagicList[i].target == _target && this.skillAddMagicList[i].ID == _skillID && this.skillAddMagicList[i].gemType == _gemType)
			{
				// Read, change and store back, just as in SkillDamage.
				PVEDef.DataChange dataChange = this.skillAddMagicList[i];
				dataChange.value += _value;
				this.skillAddMagicList[i] = dataChange;
				return;
			}
		}
		this.SkillNewAddMagic(_target, _value, _gemType, _skillID);
	}

	private void SkillNewAddMagic(PVEDef.Controller _target, int _value, int _gemType, int _skillID)
	{
		if (this.IsNoMagic())
		{
			return;
		}
		PVEDef.DataChange dataChange = new PVEDef.DataChange();
		dataChange.type = 1;
		dataChange.target = _target;
		dataChange.ID = _skillID;
		dataChange.value = _value;
		dataChange.gemType = _gemType;
		this.skillAddMagicList.Add(dataChange);
	}

	/// <summary>
	/// Gated by IsNoMagic like the other magic changes. Each call appends a new entry, with no
	/// merging.
	/// </summary>
	public void BuffAddMagic(PVEDef.Controller _target, int _value, int _gemType, int _buffID)
	{
		if (this.IsNoMagic())
		{
			return;
		}
		PVEDef.DataChange dataChange = new PVEDef.DataChange();
		dataChange.type = 4;
		dataChange.target = _target;
		dataChange.ID = _buffID;
		dataChange.value = _value;
		dataChange.gemType = _gemType;
		this.buffAddMagicList.Add(dataChange);
	}

	/// <summary>
	/// Follows the same gate and the same target/ID/gemType merge rule as SkillAddMagic. The values
	/// recorded here are subtracted from energy in Settlement.
	/// </summary>
	public void SkillReduceMagic(PVEDef.Controller _target, int _value, int _gemType, int _skillID)
	{
		if (this.IsNoMagic())
		{
			return;
		}
		for (int i = 0; i < this.skillReduceMagicList.Count; i++)
		{
			if (this.skillReduceMagicList[i].target == _target && this.skillReduceMagicList[i].ID == _skillID && this.skillReduceMagicList[i].gemType == _gemType)
			{
				PVEDef.DataChange dataChange = this.skillReduceMagicList[i];
				dataChange.value += _value;
				this.skillReduceMagicList[i] = dataChange;
				return;
			}
		}
		this.SkillNewsReduceMagic(_target, _value, _gemType, _skillID);
	}

	private void SkillNewsReduceMagic(PVEDef.Controller _target, int _value, int _gemType, int _skillID)
	{
		if (this.IsNoMagic())
		{
			return;
		}
		PVEDef.DataChange dataChange = new PVEDef.DataChange();
		dataChange.type = 1;
		dataChange.target = _target;
		dataChange.ID = _skillID;
		dataChange.value = _value;
		dataChange.gemType = _gemType;
		this.skillReduceMagicList.Add(dataChange);
	}

	/// <summary>
	/// Gated the same way. Every call appends its own entry, which Settlement subtracts from the
	/// colour given by _gemType.
	/// </summary>
	public void BuffReduceMagic(PVEDef.Controller _target, int _value, int _gemType, int _buffID)
	{
		if (this.IsNoMagic())
		{
			return;
		}
		PVEDef.DataChange dataChange = new PVEDef.DataChange();
		dataChange.type = 4;
		dataChange.target = _target;
		dataChange.ID = _buffID;
		dataChange.value = _value;
		dataChange.gemType = _gemType;
		this.buffReduceMagicList.Add(dataChange);
	}

	/// <summary>
	/// Looks up whoever is the current player and asks the buff system whether that side is in the
	/// no-magic state. Each add and reduce magic recorder checks this result before recording
	/// anything.
	/// </summary>
	private bool IsNoMagic()
	{
		PVEDef.Controller currentPlayer = Main.scene.fightPVE.player.GetCurrentPlayer();
		return Main.scene.fightPVE.buff.IsStateNoMagic(currentPlayer);
	}

	/// <summary>
	/// Records a skill's colour costs so that Settlement can charge them. Unlike the add and reduce
	/// recorders, this path is not gated by IsNoMagic.
	/// </summary>
	public void SkillUseMagic(PVEDef.Controller _target, int _skillID, int _level)
	{
		// A skill ID of 0 records no cost and skips the config lookup.
		if (_skillID == 0)
		{
			return;
		}
		// The cost is taken from the skill config for this ID and level. A higher-level entry can
		// therefore charge a different amount.
		DefSkill.SkillData skillData = Main.config.skill.GetSkillData(_skillID, _level);
		// Each colour with a positive cost becomes its own entry, and a zero or negative cost adds
		// nothing. Example: red 2 and green 3 produce two entries, (gemType 0, value 2) and
		// (gemType 3, value 3).
		if (skillData.red > 0)
		{
			this.SkillNewUseMagic(_target, skillData.red, 0, _skillID);
		}
		if (skillData.blue > 0)
		{
			this.SkillNewUseMagic(_target, skillData.blue, 1, _skillID);
		}
		if (skillData.yellow > 0)
		{
			this.SkillNewUseMagic(_target, skillData.yellow, 2, _skillID);
		}
		if (skillData.green > 0)
		{
			this.SkillNewUseMagic(_target, skillData.green, 3, _skillID);
		}
		if (skillData.purple > 0)
		{
			// Purple is recorded with gemType 9, the same code that Settlement maps back into the
			// purple total.
			this.SkillNewUseMagic(_target, skillData.purple, 9, _skillID);
		}
	}

	/// <summary>
	/// Always appends and never merges, so casting the same skill twice in one settlement charges
	/// it twice.
	/// </summary>
	private void SkillNewUseMagic(PVEDef.Controller _target, int _value, int _gemType, int _skillID)
	{
		PVEDef.DataChange dataChange = new PVEDef.DataChange();
		dataChange.type = 3;
		dataChange.target = _target;
		dataChange.ID = _skillID;
		dataChange.value = _value;
		dataChange.gemType = _gemType;
		this.skillUseMagicList.Add(dataChange);
	}

	/// <summary>
	/// Swaps one energy pool between the two sides immediately, without going through Settlement.
	/// The _target side gives up pool _type, and the other side gives up pool _exchangeType.
	/// </summary>
	public void ExchangeMagicIMD(PVEDef.Controller _target, int _type, int _exchangeType)
	{
		// A _target other than NPC or PLAYER changes nothing.
		if (_target == PVEDef.Controller.NPC)
		{
			// Both values are read before either is written, so neither is lost during the swap.
			// Example: NPC pool _type = 4 and player pool _exchangeType = 9 leave the NPC with 9
			// and the player with 4.
			int npcMagic = Main.scene.fightPVE.data.GetPlayerMagic(PVEDef.Controller.NPC, _type);
			int playerMagic = Main.scene.fightPVE.data.GetPlayerMagic(PVEDef.Controller.PLAYER, _exchangeType);
			Main.scene.fightPVE.data.SetPlayerMagic(PVEDef.Controller.NPC, _type, playerMagic);
			Main.scene.fightPVE.data.SetPlayerMagic(PVEDef.Controller.PLAYER, _exchangeType, npcMagic);
		}
		else if (_target == PVEDef.Controller.PLAYER)
		{
			// Mirrors the NPC branch with the two sides reversed.
			int playerMagic = Main.scene.fightPVE.data.GetPlayerMagic(PVEDef.Controller.PLAYER, _type);
			int npcMagic = Main.scene.fightPVE.data.GetPlayerMagic(PVEDef.Controller.NPC, _exchangeType);
			Main.scene.fightPVE.data.SetPlayerMagic(PVEDef.Controller.PLAYER, _type, npcMagic);
			Main.scene.fightPVE.data.SetPlayerMagic(PVEDef.Controller.NPC, _exchangeType, playerMagic);
		}
	}

	/// <summary>
	/// Stores defense as a queued entry. It only takes effect when Settlement sums it against that
	/// side's damage.
	/// </summary>
	public void AddDefenseDamage(PVEDef.Controller _target, int _value)
	{
		PVEDef.DataChange dataChange = new PVEDef.DataChange();
		dataChange.type = 4;
		dataChange.target = _target;
		dataChange.value = _value;
		this.defenseList.Add(dataChange);
	}

	/// <summary>
	/// Counts a clear of 5, 4 or 3 for whichever side is the current player. Any other count leaves
	/// the counters unchanged, but the data is still written back.
	/// </summary>
	public void AddDelectCount(int _delCount)
	{
		PVEDef.Controller currentPlayer = Main.scene.fightPVE.player.GetCurrentPlayer();
		PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
		if (_delCount == 5)
		{
			playerData.delFiveCount++;
		}
		else if (_delCount == 4)
		{
			playerData.delFourCount++;
		}
		else if (_delCount == 3)
		{
			playerData.delThreeCount++;
		}
		// The record is written back with SetPlayerData so the increment holds even if
		// GetPlayerData returns a copy.
		Main.scene.fightPVE.data.SetPlayerData(playerData);
	}

	/// <summary>
	/// Adds one to the current player's activeCount. It uses the same fetch, change and write-back
	/// pattern as AddDelectCount.
	/// </summary>
	public void AddActiveCount()
	{
		PVEDef.Controller currentPlayer = Main.scene.fightPVE.player.GetCurrentPlayer();
		PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(currentPlayer);
		playerData.activeCount++;
		Main.scene.fightPVE.data.SetPlayerData(playerData);
	}

	/// <summary>
	/// Applies every queued change to both sides. The lists are left intact, so calling Settlement
	/// twice without Clear in between applies the same entries twice.
	/// </summary>
	public void Settlement()
	{
		// The buff triggers run before any list is read. Anything they record through this
		// controller during the call is therefore counted in the totals below.
		Main.scene.fightPVE.buff.Tirgger(4);
		Main.scene.fightPVE.buff.Tirgger(6);
		Main.scene.fightPVE.buff.Tirgger(8);
		Main.scene.fightPVE.buff.Tirgger(9);
		Main.scene.fightPVE.buff.Tirgger(13);
		Main.scene.fightPVE.buff.Tirgger(14);
		Main.scene.fightPVE.buff.Tirgger(15);
		Main.scene.fightPVE.buff.Tirgger(16);
		// Defense is summed once per side. The same total is then taken off the gem damage total,
		// off the skill damage total, and off every buff entry separately.
		int playerDefense = 0;
		int npcDefense = 0;
		for (int i = 0; i < this.defenseList.Count; i++)
		{
			if (this.defenseList[i].target == PVEDef.Controller.PLAYER)
			{
				playerDefense += this.defenseList[i].value;
			}
			else if (this.defenseList[i].target == PVEDef.Controller.NPC)
			{
				npcDefense += this.defenseList[i].value;
			}
		}
		int playerGemDamage = 0;
		int npcGemDamage = 0;
		// Gem damage for each side is summed first, and defense is applied only after the sum is
		// known.
		for (int j = 0; j < this.gemDamageList.Count; j++)
		{
			if (this.gemDamageList[j].target == PVEDef.Controller.PLAYER)
			{
				playerGemDamage += this.gemDamageList[j].value;
			}
			else if (this.gemDamageList[j].target == PVEDef.Controller.NPC)
			{
				npcGemDamage += this.gemDamageList[j].value;
			}
		}
		// The result is floored at 0, so a large defense cancels the damage but never heals.
		// Example: gem hits of 8 and 4 against defense 5 give 12 - 5 = 7.
		playerGemDamage -= playerDefense;
		if (playerGemDamage < 0)
		{
			playerGemDamage = 0;
		}
		npcGemDamage -= npcDefense;
		if (npcGemDamage < 0)
		{
			npcGemDamage = 0;
		}
		int playerSkillDamage = 0;
		int npcSkillDamage = 0;
		for (int k = 0; k < this.skillDamageList.Count; k++)
		{
			if (this.skillDamageList[k].target == PVEDef.Controller.PLAYER)
			{
				playerSkillDamage += this.skillDamageList[k].value;
			}
			else if (this.skillDamageList[k].target == PVEDef.Controller.NPC)
			{
				npcSkillDamage += this.skillDamageList[k].value;
			}
		}
		// Skill damage is reduced by the same full defense again rather than by what was left over
		// from gems. Example: skill damage 3 against defense 5 gives 0.
		playerSkillDamage -= playerDefense;
		if (playerSkillDamage < 0)
		{
			playerSkillDamage = 0;
		}
		npcSkillDamage -= npcDefense;
		if (npcSkillDamage < 0)
		{
			npcSkillDamage = 0;
		}
		// Each buff entry is reduced by the defense on its own, and only a positive remainder is
		// added. Example: with defense 5, buff entries of 6 and 4 add 1 and 0, for a total of 1.
		int playerBuffDamage = 0;
		int npcBuffDamage = 0;
		for (int l = 0; l < this.buffDamageList.Count; l++)
		{
			if (this.buffDamageList[l].target == PVEDef.Controller.PLAYER)
			{
				if (this.buffDamageList[l].value - playerDefense > 0)
				{
					int playerBuffValue = this.buffDamageList[l].value - playerDefense;
					if (playerBuffValue < 0)
					{
						playerBuffValue = 0;
					}
					playerBuffDamage += playerBuffValue;
				}
			}
			else if (this.buffDamageList[l].target == PVEDef.Controller.NPC && this.buffDamageList[l].value - npcDefense > 0)
			{
				int npcBuffValue = this.buffDamageList[l].value - npcDefense;
				if (npcBuffValue < 0)
				{
					npcBuffValue = 0;
				}
				npcBuffDamage += npcBuffValue;
			}
		}
		// Recovery totals for gems, skills and buffs are plain per-side sums, with no defense and
		// no cap.
		int playerGemRecovery = 0;
		int npcGemRecovery = 0;
		for (int m = 0; m < this.gemRecoveryList.Count; m++)
		{
			if (this.gemRecoveryList[m].target == PVEDef.Controller.PLAYER)
			{
				playerGemRecovery += this.gemRecoveryList[m].value;
			}
			else if (this.gemRecoveryList[m].target == PVEDef.Controller.NPC)
			{
				npcGemRecovery += this.gemRecoveryList[m].value;
			}
		}
		int playerSkillRecovery = 0;
		int npcSkillRecovery = 0;
		for (int n = 0; n < this.skillRecoveryList.Count; n++)
		{
			if (this.skillRecoveryList[n].target == PVEDef.Controller.PLAYER)
			{
				playerSkillRecovery += this.skillRecoveryList[n].value;
			}
			else if (this.skillRecoveryList[n].target == PVEDef.Controller.NPC)
			{
				npcSkillRecovery += this.skillRecoveryList[n].value;
			}
		}
		int playerBuffRecovery = 0;
		int npcBuffRecovery = 0;
		for (int buffRecoveryIndex = 0; buffRecoveryIndex < this.buffRecoveryList.Count; buffRecoveryIndex++)
		{
			if (this.buffRecoveryList[buffRecoveryIndex].target == PVEDef.Controller.PLAYER)
			{
				playerBuffRecovery += this.buffRecoveryList[buffRecoveryIndex].value;
			}
			else if (this.buffRecoveryList[buffRecoveryIndex].target == PVEDef.Controller.NPC)
			{
				npcBuffRecovery += this.buffRecoveryList[buffRecoveryIndex].value;
			}
		}
		// Starting from default makes every colour total begin at 0.
		PVEDataController.MagicInfo playerGemAdd = default(PVEDataController.MagicInfo);
		PVEDataController.MagicInfo npcGemAdd = default(PVEDataController.MagicInfo);
		// Gem types map to colours as 0 red, 1 blue, 2 yellow, 3 green and 9 purple. The same
		// mapping is used in every colour loop below.
		for (int gemAddIndex = 0; gemAddIndex < this.gemAddMagicList.Count; gemAddIndex++)
		{
			if (this.gemAddMagicList[gemAddIndex].target == PVEDef.Controller.PLAYER)
			{
				if (this.gemAddMagicList[gemAddIndex].gemType == 0)
				{
					playerGemAdd.red += this.gemAddMagicList[gemAddIndex].value;
				}
				else if (this.gemAddMagicList[gemAddIndex].gemType == 1)
				{
					playerGemAdd.blue += this.gemAddMagicList[gemAddIndex].value;
				}
				else if (this.gemAddMagicList[gemAddIndex].gemType == 2)
				{
					playerGemAdd.yellow += this.gemAddMagicList[gemAddIndex].value;
				}
				else if (this.gemAddMagicList[gemAddIndex].gemType == 3)
				{
					playerGemAdd.green += this.gemAddMagicList[gemAddIndex].value;
				}
				else if (this.gemAddMagicList[gemAddIndex].gemType == 9)
				{
					playerGemAdd.purple += this.gemAddMagicList[gemAddIndex].value;
				}
			}
			else if (this.gemAddMagicList[gemAddIndex].target == PVEDef.Controller.NPC)
			{
				if (this.gemAddMagicList[gemAddIndex].gemType == 0)
				{
					npcGemAdd.red += this.gemAddMagicList[gemAddIndex].value;
				}
				else if (this.gemAddMagicList[gemAddIndex].gemType == 1)
				{
					npcGemAdd.blue += this.gemAddMagicList[gemAddIndex].value;
				}
				else if (this.gemAddMagicList[gemAddIndex].gemType == 2)
				{
					npcGemAdd.yellow += this.gemAddMagicList[gemAddIndex].value;
				}
				else if (this.gemAddMagicList[gemAddIndex].gemType == 3)
				{
					npcGemAdd.green += this.gemAddMagicList[gemAddIndex].value;
				}
				else if (this.gemAddMagicList[gemAddIndex].gemType == 9)
				{
					npcGemAdd.purple += this.gemAddMagicList[gemAddIndex].value;
				}
			}
		}
		// The skill add, buff add, skill reduce, buff reduce and skill use totals below are built
		// the same way, each on its own pair of MagicInfo values.
		PVEDataController.MagicInfo playerSkillAdd = default(PVEDataController.MagicInfo);
		PVEDataController.MagicInfo npcSkillAdd = default(PVEDataController.MagicInfo);
		for (int skillAddIndex = 0; skillAddIndex < this.skillAddMagicList.Count; skillAddIndex++)
		{
			if (this.skillAddMagicList[skillAddIndex].target == PVEDef.Controller.PLAYER)
			{
				if (this.skillAddMagicList[skillAddIndex].gemType == 0)
				{
					playerSkillAdd.red += this.skillAddMagicList[skillAddIndex].value;
				}
				else if (this.skillAddMagicList[skillAddIndex].gemType == 1)
				{
					playerSkillAdd.blue += this.skillAddMagicList[skillAddIndex].value;
				}
				else if (this.skillAddMagicList[skillAddIndex].gemType == 2)
				{
					playerSkillAdd.yellow += this.skillAddMagicList[skillAddIndex].value;
				}
				else if (this.skillAddMagicList[skillAddIndex].gemType == 3)
				{
					playerSkillAdd.green += this.skillAddMagicList[skillAddIndex].value;
				}
				else if (this.skillAddMagicList[skillAddIndex].gemType == 9)
				{
					playerSkillAdd.purple += this.skillAddMagicList[skillAddIndex].value;
				}
			}
			else if (this.skillAddMagicList[skillAddIndex].target == PVEDef.Controller.NPC)
			{
				if (this.skillAddMagicList[skillAddIndex].gemType == 0)
				{
					npcSkillAdd.red += this.skillAddMagicList[skillAddIndex].value;
				}
				else if (this.skillAddMagicList[skillAddIndex].gemType == 1)
				{
					npcSkillAdd.blue += this.skillAddMagicList[skillAddIndex].value;
				}
				else if (this.skillAddMagicList[skillAddIndex].gemType == 2)
				{
					npcSkillAdd.yellow += this.skillAddMagicList[skillAddIndex].value;
				}
				else if (this.skillAddMagicList[skillAddIndex].gemType == 3)
				{
					npcSkillAdd.green += this.skillAddMagicList[skillAddIndex].value;
				}
				else if (this.skillAddMagicList[skillAddIndex].gemType == 9)
				{
					npcSkillAdd.purple += this.skillAddMagicList[skillAddIndex].value;
				}
			}
		}
		PVEDataController.MagicInfo playerBuffAdd = default(PVEDataController.MagicInfo);
		PVEDataController.MagicInfo npcBuffAdd = default(PVEDataController.MagicInfo);
		for (int buffAddIndex = 0; buffAddIndex < this.buffAddMagicList.Count; buffAddIndex++)
		{
			if (this.buffAddMagicList[buffAddIndex].target == PVEDef.Controller.PLAYER)
			{
				if (this.buffAddMagicList[buffAddIndex].gemType == 0)
				{
					playerBuffAdd.red += this.buffAddMagicList[buffAddIndex].value;
				}
				else if (this.buffAddMagicList[buffAddIndex].gemType == 1)
				{
					playerBuffAdd.blue += this.buffAddMagicList[buffAddIndex].value;
				}
				else if (this.buffAddMagicList[buffAddIndex].gemType == 2)
				{
					playerBuffAdd.yellow += this.buffAddMagicList[buffAddIndex].value;
				}
				else if (this.buffAddMagicList[buffAddIndex].gemType == 3)
				{
					playerBuffAdd.green += this.buffAddMagicList[buffAddIndex].value;
				}
				else if (this.buffAddMagicList[buffAddIndex].gemType == 9)
				{
					playerBuffAdd.purple += this.buffAddMagicList[buffAddIndex].value;
				}
			}
			else if (this.buffAddMagicList[buffAddIndex].target == PVEDef.Controller.NPC)
			{
				if (this.buffAddMagicList[buffAddIndex].gemType == 0)
				{
					npcBuffAdd.red += this.buffAddMagicList[buffAddIndex].value;
				}
				else if (this.buffAddMagicList[buffAddIndex].gemType == 1)
				{
					npcBuffAdd.blue += this.buffAddMagicList[buffAddIndex].value;
				}
				else if (this.buffAddMagicList[buffAddIndex].gemType == 2)
				{
					npcBuffAdd.yellow += this.buffAddMagicList[buffAddIndex].value;
				}
				else if (this.buffAddMagicList[buffAddIndex].gemType == 3)
				{
					npcBuffAdd.green += this.buffAddMagicList[buffAddIndex].value;
				}
				else if (this.buffAddMagicList[buffAddIndex].gemType == 9)
				{
					npcBuffAdd.purple += this.buffAddMagicList[buffAddIndex].value;
				}
			}
		}
		PVEDataController.MagicInfo playerSkillReduce = default(PVEDataController.MagicInfo);
		PVEDataController.MagicInfo npcSkillReduce = default(PVEDataController.MagicInfo);
		for (int skillReduceIndex = 0; skillReduceIndex < this.skillReduceMagicList.Count; skillReduceIndex++)
		{
			if (this.skillReduceMagicList[skillReduceIndex].target == PVEDef.Controller.PLAYER)
			{
				if (this.skillReduceMagicList[skillReduceIndex].gemType == 0)
				{
					playerSkillReduce.red += this.skillReduceMagicList[skillReduceIndex].value;
				}
				else if (this.skillReduceMagicList[skillReduceIndex].gemType == 1)
				{
					playerSkillReduce.blue += this.skillReduceMagicList[skillReduceIndex].value;
				}
				else if (this.skillReduceMagicList[skillReduceIndex].gemType == 2)
				{
					playerSkillReduce.yellow += this.skillReduceMagicList[skillReduceIndex].value;
				}
				else if (this.skillReduceMagicList[skillReduceIndex].gemType == 3)
				{
					playerSkillReduce.green += this.skillReduceMagicList[skillReduceIndex].value;
				}
				else if (this.skillReduceMagicList[skillReduceIndex].gemType == 9)
				{
					playerSkillReduce.purple += this.skillReduceMagicList[skillReduceIndex].value;
				}
			}
			else if (this.skillReduceMagicList[skillReduceIndex].target == PVEDef.Controller.NPC)
			{
				if (this.skillReduceMagicList[skillReduceIndex].gemType == 0)
				{
					npcSkillReduce.red += this.skillReduceMagicList[skillReduceIndex].value;
				}
				else if (this.skillReduceMagicList[skillReduceIndex].gemType == 1)
				{
					npcSkillReduce.blue += this.skillReduceMagicList[skillReduceIndex].value;
				}
				else if (this.skillReduceMagicList[skillReduceIndex].gemType == 2)
				{
					npcSkillReduce.yellow += this.skillReduceMagicList[skillReduceIndex].value;
				}
				else if (this.skillReduceMagicList[skillReduceIndex].gemType == 3)
				{
					npcSkillReduce.green += this.skillReduceMagicList[skillReduceIndex].value;
				}
				else if (this.skillReduceMagicList[skillReduceIndex].gemType == 9)
				{
					npcSkillReduce.purple += this.skillReduceMagicList[skillReduceIndex].value;
				}
			}
		}
		PVEDataController.MagicInfo playerBuffReduce = default(PVEDataController.MagicInfo);
		PVEDataController.MagicInfo npcBuffReduce = default(PVEDataController.MagicInfo);
		for (int buffReduceIndex = 0; buffReduceIndex < this.buffReduceMagicList.Count; buffReduceIndex++)
		{
			if (this.buffReduceMagicList[buffReduceIndex].target == PVEDef.Controller.PLAYER)
			{
				if (this.buffReduceMagicList[buffReduceIndex].gemType == 0)
				{
					playerBuffReduce.red += this.buffReduceMagicList[buffReduceIndex].value;
				}
				else if (this.buffReduceMagicList[buffReduceIndex].gemType == 1)
				{
					playerBuffReduce.blue += this.buffReduceMagicList[buffReduceIndex].value;
				}
				else if (this.buffReduceMagicList[buffReduceIndex].gemType == 2)
				{
					playerBuffReduce.yellow += this.buffReduceMagicList[buffReduceIndex].value;
				}
				else if (this.buffReduceMagicList[buffReduceIndex].gemType == 3)
				{
					playerBuffReduce.green += this.buffReduceMagicList[buffReduceIndex].value;
				}
				else if (this.buffReduceMagicList[buffReduceIndex].gemType == 9)
				{
					playerBuffReduce.purple += this.buffReduceMagicList[buffReduceIndex].value;
				}
			}
			else if (this.buffReduceMagicList[buffReduceIndex].target == PVEDef.Controller.NPC)
			{
				if (this.buffReduceMagicList[buffReduceIndex].gemType == 0)
				{
					npcBuffReduce.red += this.buffReduceMagicList[buffReduceIndex].value;
				}
				else if (this.buffReduceMagicList[buffReduceIndex].gemType == 1)
				{
					npcBuffReduce.blue += this.buffReduceMagicList[buffReduceIndex].value;
				}
				else if (this.buffReduceMagicList[buffReduceIndex].gemType == 2)
				{
					npcBuffReduce.yellow += this.buffReduceMagicList[buffReduceIndex].value;
				}
				else if (this.buffReduceMagicList[buffReduceIndex].gemType == 3)
				{
					npcBuffReduce.green += this.buffReduceMagicList[buffReduceIndex].value;
				}
				else if (this.buffReduceMagicList[buffReduceIndex].gemType == 9)
				{
					npcBuffReduce.purple += this.buffReduceMagicList[buffReduceIndex].value;
				}
			}
		}
		// Skill use costs are grouped by colour separately so that they can be subtracted next to
		// the reduce totals.
		PVEDataController.MagicInfo playerSkillUse = default(PVEDataController.MagicInfo);
		PVEDataController.MagicInfo npcSkillUse = default(PVEDataController.MagicInfo);
		for (int skillUseIndex = 0; skillUseIndex < this.skillUseMagicList.Count; skillUseIndex++)
		{
			if (this.skillUseMagicList[skillUseIndex].target == PVEDef.Controller.PLAYER)
			{
				if (this.skillUseMagicList[skillUseIndex].gemType == 0)
				{
					playerSkillUse.red += this.skillUseMagicList[skillUseIndex].value;
				}
				else if (this.skillUseMagicList[skillUseIndex].gemType == 1)
				{
					playerSkillUse.blue += this.skillUseMagicList[skillUseIndex].value;
				}
				else if (this.skillUseMagicList[skillUseIndex].gemType == 2)
				{
					playerSkillUse.yellow += this.skillUseMagicList[skillUseIndex].value;
				}
				else if (this.skillUseMagicList[skillUseIndex].gemType == 3)
				{
					playerSkillUse.green += this.skillUseMagicList[skillUseIndex].value;
				}
				else if (this.skillUseMagicList[skillUseIndex].gemType == 9)
				{
					playerSkillUse.purple += this.skillUseMagicList[skillUseIndex].value;
				}
			}
			else if (this.skillUseMagicList[skillUseIndex].target == PVEDef.Controller.NPC)
			{
				if (this.skillUseMagicList[skillUseIndex].gemType == 0)
				{
					npcSkillUse.red += this.skillUseMagicList[skillUseIndex].value;
				}
				else if (this.skillUseMagicList[skillUseIndex].gemType == 1)
				{
					npcSkillUse.blue += this.skillUseMagicList[skillUseIndex].value;
				}
				else if (this.skillUseMagicList[skillUseIndex].gemType == 2)
				{
					npcSkillUse.yellow += this.skillUseMagicList[skillUseIndex].value;
				}
				else if (this.skillUseMagicList[skillUseIndex].gemType == 3)
				{
					npcSkillUse.green += this.skillUseMagicList[skillUseIndex].value;
				}
				else if (this.skillUseMagicList[skillUseIndex].gemType == 9)
				{
					npcSkillUse.purple += this.skillUseMagicList[skillUseIndex].value;
				}
			}
		}
		// Both records are fetched here, after the buff triggers have fired, and written back in
		// full at the end.
		PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
		PVEDef.PlayerData npcData = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);
		// Damage is subtracted before recovery is added, and the floor to 0 is only applied
		// afterwards. Example: hp 20, damage 7 + 0 + 1, recovery 3 gives 20 - 8 + 3 = 15. No upper
		// limit is applied here.
		playerData.hp -= playerGemDamage + playerSkillDamage + playerBuffDamage;
		playerData.hp += playerGemRecovery + playerSkillRecovery + playerBuffRecovery;
		// Only the final value is clamped. An intermediate negative that recovery brings back
		// above 0 is kept as the recovered value.
		if (playerData.hp < 0)
		{
			playerData.hp = 0;
		}
		npcData.hp -= npcGemDamage + npcSkillDamage + npcBuffDamage;
		npcData.hp += npcGemRecovery + npcSkillRecovery + npcBuffRecovery;
		if (npcData.hp < 0)
		{
			npcData.hp = 0;
		}
		// For each colour, the gem, skill and buff gains are added, then the skill reduce, buff
		// reduce and skill use amounts are taken off, and the result is floored at 0. Example: red
		// 2 + 3 gained and 4 spent on a skill with 1 stored gives 1 + 3 - 4 = 0.
		playerData.redEnergy += playerGemAdd.red + playerSkillAdd.red + playerBuffAdd.red;
		playerData.redEnergy -= playerSkillReduce.red + playerBuffReduce.red + playerSkillUse.red;
		if (playerData.redEnergy < 0)
		{
			playerData.redEnergy = 0;
		}
		playerData.blueEnergy += playerGemAdd.blue + playerSkillAdd.blue + playerBuffAdd.blue;
		playerData.blueEnergy -= playerSkillReduce.blue + playerBuffReduce.blue + playerSkillUse.blue;
		if (playerData.blueEnergy < 0)
		{
			playerData.blueEnergy = 0;
		}
		playerData.yellowEnergy += playerGemAdd.yellow + playerSkillAdd.yellow + playerBuffAdd.yellow;
		playerData.yellowEnergy -= playerSkillReduce.yellow + playerBuffReduce.yellow + playerSkillUse.yellow;
		if (playerData.yellowEnergy < 0)
		{
			playerData.yellowEnergy = 0;
		}
		playerData.greenEnergy += playerGemAdd.green + playerSkillAdd.green + playerBuffAdd.green;
		playerData.greenEnergy -= playerSkillReduce.green + playerBuffReduce.green + playerSkillUse.green;
		if (playerData.greenEnergy < 0)
		{
			playerData.greenEnergy = 0;
		}
		playerData.purpleEnergy += playerGemAdd.purple + playerSkillAdd.purple + playerBuffAdd.purple;
		playerData.purpleEnergy -= playerSkillReduce.purple + playerBuffReduce.purple + playerSkillUse.purple;
		if (playerData.purpleEnergy < 0)
		{
			playerData.purpleEnergy = 0;
		}
		// The NPC energies follow the same per-colour rule as the player's.
		npcData.redEnergy += npcGemAdd.red + npcSkillAdd.red + npcBuffAdd.red;
		npcData.redEnergy -= npcSkillReduce.red + npcBuffReduce.red + npcSkillUse.red;
		if (npcData.redEnergy < 0)
		{
			npcData.redEnergy = 0;
		}
		npcData.blueEnergy += npcGemAdd.blue + npcSkillAdd.blue + npcBuffAdd.blue;
		npcData.blueEnergy -= npcSkillReduce.blue + npcBuffReduce.blue + npcSkillUse.blue;
		if (npcData.blueEnergy < 0)
		{
			npcData.blueEnergy = 0;
		}
		npcData.yellowEnergy += npcGemAdd.yellow + npcSkillAdd.yellow + npcBuffAdd.yellow;
		npcData.yellowEnergy -= npcSkillReduce.yellow + npcBuffReduce.yellow + npcSkillUse.yellow;
		if (npcData.yellowEnergy < 0)
		{
			npcData.yellowEnergy = 0;
		}
		npcData.greenEnergy += npcGemAdd.green + npcSkillAdd.green + npcBuffAdd.green;
		npcData.greenEnergy -= npcSkillReduce.green + npcBuffReduce.green + npcSkillUse.green;
		if (npcData.greenEnergy < 0)
		{
			npcData.greenEnergy = 0;
		}
		npcData.purpleEnergy += npcGemAdd.purple + npcSkillAdd.purple + npcBuffAdd.purple;
		npcData.purpleEnergy -= npcSkillReduce.purple + npcBuffReduce.purple + npcSkillUse.purple;
		if (npcData.purpleEnergy < 0)
		{
			npcData.purpleEnergy = 0;
		}
		// Nothing reaches the stored data until these two writes. Anything that reads player data
		// during Settlement therefore still sees the old values.
		Main.scene.fightPVE.data.SetPlayerData(playerData);
		Main.scene.fightPVE.data.SetPlayerData(npcData);
	}

	/// <summary>
	/// Returns raw queued damage, with no defense taken off and without buff damage. A _changeType
	/// of 2 gives the gem total, 1 gives the skill total, and any other value gives both. Example:
	/// gem 12 and skill 3 with the default _changeType return 15.
	/// </summary>
	public int GetDamage(PVEDef.Controller _target, int _changeType = 0)
	{
		int gemValue = 0;
		int skillValue = 0;
		for (int i = 0; i < this.gemDamageList.Count; i++)
		{
			if (this.gemDamageList[i].target == _target)
			{
				gemValue += this.gemDamageList[i].value;
			}
		}
		for (int j = 0; j < this.skillDamageList.Count; j++)
		{
			if (this.skillDamageList[j].target == _target)
			{
				skillValue += this.skillDamageList[j].value;
			}
		}
		// The codes 2 and 1 match the type values stamped by the gem and skill recorders.
		if (_changeType == 2)
		{
			return gemValue;
		}
		if (_changeType == 1)
		{
			return skillValue;
		}
		// Every _changeType other than 1 or 2, including the default 0, falls through to the
		// combined total.
		return gemValue + skillValue;
	}

	/// <summary>
	/// Uses the same selection as GetDamage, over the gem and skill recovery lists. Buff recovery
	/// is not counted.
	/// </summary>
	public int GetRecovery(PVEDef.Controller _target, int _changeType = 0)
	{
		int gemValue = 0;
		int skillValue = 0;
		for (int i = 0; i < this.gemRecoveryList.Count; i++)
		{
			if (this.gemRecoveryList[i].target == _target)
			{
				gemValue += this.gemRecoveryList[i].value;
			}
		}
		for (int j = 0; j < this.skillRecoveryList.Count; j++)
		{
			if (this.skillRecoveryList[j].target == _target)
			{
				skillValue += this.skillRecoveryList[j].value;
			}
		}
		if (_changeType == 2)
		{
			return gemValue;
		}
		if (_changeType == 1)
		{
			return skillValue;
		}
		return gemValue + skillValue;
	}

	/// <summary>
	/// Sums gem and skill additions across all colours together, so it reports an amount and not
	/// which colours it went to. Buff additions are not included.
	/// </summary>
	public int GetAddMagic(PVEDef.Controller _target, int _changeType = 0)
	{
		int gemValue = 0;
		int skillValue = 0;
		for (int i = 0; i < this.gemAddMagicList.Count; i++)
		{
			if (this.gemAddMagicList[i].target == _target)
			{
				gemValue += this.gemAddMagicList[i].value;
			}
		}
		for (int j = 0; j < this.skillAddMagicList.Count; j++)
		{
			if (this.skillAddMagicList[j].target == _target)
			{
				skillValue += this.skillAddMagicList[j].value;
			}
		}
		if (_changeType == 2)
		{
			return gemValue;
		}
		if (_changeType == 1)
		{
			return skillValue;
		}
		return gemValue + skillValue;
	}

	/// <summary>
	/// Reads only the skill reduce list. gemValue stays 0, so _changeType 2 always returns 0, and
	/// the default returns the skill total.
	/// </summary>
	public int GetReduceMagic(PVEDef.Controller _target, int _changeType = 0)
	{
		int gemValue = 0;
		int skillValue = 0;
		for (int i = 0; i < this.skillReduceMagicList.Count; i++)
		{
			if (this.skillReduceMagicList[i].target == _target)
			{
				skillValue += this.skillReduceMagicList[i].value;
			}
		}
		if (_changeType == 2)
		{
			return gemValue;
		}
		if (_changeType == 1)
		{
			return skillValue;
		}
		return gemValue + skillValue;
	}

	/// <summary>
	/// Empties all thirteen lists so that the next Settlement starts from nothing. It does not
	/// touch the stored player data.
	/// </summary>
	public void Clear()
	{
		this.gemDamageList.Clear();
		this.skillDamageList.Clear();
		this.buffDamageList.Clear();
		this.gemRecoveryList.Clear();
		this.skillRecoveryList.Clear();
		this.buffRecoveryList.Clear();
		this.gemAddMagicList.Clear();
		this.buffAddMagicList.Clear();
		this.skillAddMagicList.Clear();
		this.skillReduceMagicList.Clear();
		this.buffReduceMagicList.Clear();
		this.skillUseMagicList.Clear();
		this.defenseList.Clear();
	}

	/// <summary>
	/// Each getter returns the live list rather than a copy. Changes made by a caller are seen by
	/// Settlement, and Clear empties the list the caller holds.
	/// </summary>
	public System.Collections.Generic.List<PVEDef.DataChange> GetGemDamageList()
	{
		return this.gemDamageList;
	}

	public System.Collections.Generic.List<PVEDef.DataChange> GetSkillDamageList()
	{
		return this.skillDamageList;
	}

	public System.Collections.Generic.List<PVEDef.DataChange> GetGemRecoveryList()
	{
		return this.gemRecoveryList;
	}

	public System.Collections.Generic.List<PVEDef.DataChange> GetSkillRecoveryList()
	{
		return this.skillRecoveryList;
	}

	public System.Collections.Generic.List<PVEDef.DataChange> GetGemAddMagicList()
	{
		return this.gemAddMagicList;
	}

	public System.Collections.Generic.List<PVEDef.DataChange> GetSkillAddMagicList()
	{
		return this.skillAddMagicList;
	}

	public System.Collections.Generic.List<PVEDef.DataChange> GetSkillUseMagicList()
	{
		return this.skillUseMagicList;
	}

	/// <summary>
	/// Holds per-colour running totals inside Settlement. The fields line up with gem types 0, 1,
	/// 2, 3 and 9.
	/// </summary>
	private struct MagicInfo
	{
		public int red;

		public int blue;

		public int yellow;

		public int green;

		public int purple;
	}
}
