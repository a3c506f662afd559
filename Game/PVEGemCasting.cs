using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Turns one deleted gem into the effects its config lists for the size of its run (the PVE port
/// of FightGemCasting). Effect names are public methods of this class, found by reflection, taking
/// (DeleteGemData, List&lt;int&gt;, int percent). Damage, recovery and energy go into
/// Main.scene.fightPVE.dataController for the turn's settlement; they act for the side whose turn
/// it is.
/// </summary>
public class PVEGemCasting
{
	protected PVEDef.Controller player = PVEDef.Controller.NULL;
	protected PVEDef.Controller anotherPlayer = PVEDef.Controller.NULL;

	public void Destroy()
	{
		player = PVEDef.Controller.NULL;
		anotherPlayer = PVEDef.Controller.NULL;
	}

	public void Casting(PVEDef.DeleteGemData _data)
	{
		player = Main.scene.fightPVE.player.GetCurrentPlayer();
		if (player == PVEDef.Controller.NPC)
		{
			anotherPlayer = PVEDef.Controller.PLAYER;
		}
		else if (player == PVEDef.Controller.PLAYER)
		{
			anotherPlayer = PVEDef.Controller.NPC;
		}

		DefGem.GemCastingData casData = Main.scene.fightPVE.data.GetGemCastingData(_data.type, _data.ID);
		// ID 0 means the gem has no casting config in this battle's gem group.
		if (casData.type == -1 || casData.ID == 0)
		{
			return;
		}

		// Only runs of 1, 3, 4 or 5 have effect lists.
		List<DefGem.GemCastingFunData> funList = null;
		if (_data.deleteCount == 1)
		{
			funList = casData.oneFunList;
		}
		else if (_data.deleteCount == 3)
		{
			funList = casData.threeFunList;
		}
		else if (_data.deleteCount == 4)
		{
			funList = casData.fourFunList;
		}
		else if (_data.deleteCount == 5)
		{
			funList = casData.fiveFunList;
		}
		if (funList == null)
		{
			return;
		}
		for (int i = 0; i < funList.Count; i++)
		{
			MethodInfo method = GetType().GetMethod(funList[i].fun);
			if (method != null)
			{
				object[] args = { _data, funList[i].parList, _data.percent };
				method.Invoke(this, args);
			}
		}
	}

	/// <summary>
	/// Adds _praList[0] scaled by _par as a percent, truncated: 4 at 150 gives 6.
	/// </summary>
	public void AddRedEnergy(PVEDef.DeleteGemData _gem, List<int> _praList, int _par)
	{
		AddEnergy(_gem, _praList, _par, DefGem.TYPE_RED);
	}

	public void AddBlueEnergy(PVEDef.DeleteGemData _gem, List<int> _praList, int _par)
	{
		AddEnergy(_gem, _praList, _par, DefGem.TYPE_BLUE);
	}

	public void AddYellowEnergy(PVEDef.DeleteGemData _gem, List<int> _praList, int _par)
	{
		AddEnergy(_gem, _praList, _par, DefGem.TYPE_YELLOW);
	}

	public void AddGreenEnergy(PVEDef.DeleteGemData _gem, List<int> _praList, int _par)
	{
		AddEnergy(_gem, _praList, _par, DefGem.TYPE_GREEN);
	}

	private void AddEnergy(PVEDef.DeleteGemData _gem, List<int> _praList, int _par, int _magicType)
	{
		if (_praList != null && _praList.Count >= 1)
		{
			int addValue = (int)((float)_praList[0] * _par / 100);
			Main.scene.fightPVE.dataController.GemAddMagic(player, addValue, _magicType, _gem.ID);
		}
	}

	/// <summary>
	/// _praList[0] picks the target: 0 both sides, 1 the side whose turn it is, 2 its opponent.
	/// _praList[1] times the caster's attack is dealt: 2 with attack 30 deals 60.
	/// </summary>
	public void Damage(PVEDef.DeleteGemData _gem, List<int> _praList, int _par)
	{
		if (_praList != null && _praList.Count >= 2)
		{
			int value = _praList[1] * Main.scene.fightPVE.data.GetPlayerData(player).attack;
			List<PVEDef.Controller> targets = GetTargets(_praList[0]);
			for (int i = 0; i < targets.Count; i++)
			{
				Main.scene.fightPVE.dataController.GemDamage(targets[i], value, _gem.type, _gem.ID);
			}
		}
	}

	/// <summary>
	/// 0 both sides, 1 the caster, 2 its opponent; any other code hits nobody. Both sides are
	/// listed one by one because settlement sums PLAYER and NPC entries only.
	/// </summary>
	protected List<PVEDef.Controller> GetTargets(int _target)
	{
		List<PVEDef.Controller> targets = new List<PVEDef.Controller>();
		if (_target == 0)
		{
			targets.Add(PVEDef.Controller.NPC);
			targets.Add(PVEDef.Controller.PLAYER);
		}
		else if (_target == 1 && player != PVEDef.Controller.NULL)
		{
			targets.Add(player);
		}
		else if (_target == 2 && anotherPlayer != PVEDef.Controller.NULL)
		{
			targets.Add(anotherPlayer);
		}
		return targets;
	}
}
