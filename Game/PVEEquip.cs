using System.Collections.Generic;

/// <summary>
/// Equipment effects of a PVE fight: each worn item's buffs go on its wearer, and the player's
/// suit buffs go on the player (buffTarget 1) or the NPC (buffTarget 2). They are put on when the
/// first turn starts.
/// </summary>
public class PVEEquip
{
	private List<DefEquip.EquipSuitBuffData> suitBuffList = new List<DefEquip.EquipSuitBuffData>();

	public void Destroy()
	{
		suitBuffList.Clear();
	}

	/// <summary>
	/// Takes the suit buffs the character's equipment gives at the start of the fight.
	/// </summary>
	public void InitEquip()
	{
		suitBuffList.Clear();
		suitBuffList.AddRange(Main.data.character.GetSuitBuffList());
	}

	/// <summary>
	/// Runs once the opening board has settled: the equipment lists are those PVEData built (the
	/// current page's items, a demo's items, the monster's items).
	/// </summary>
	public void Check()
	{
		AddEquipBuff(PVEDef.Controller.PLAYER);
		AddEquipBuff(PVEDef.Controller.NPC);
		for (int i = 0; i < suitBuffList.Count; i++)
		{
			if (suitBuffList[i].buffID == 0)
			{
				continue;
			}
			if (suitBuffList[i].buffTarget == DefEquip.SUIT_BUFF_TARGET_PLAYER)
			{
				Main.scene.fightPVE.buff.Add(PVEDef.Controller.PLAYER, suitBuffList[i].buffID);
			}
			else if (suitBuffList[i].buffTarget == DefEquip.SUIT_BUFF_TARGET_NPC)
			{
				Main.scene.fightPVE.buff.Add(PVEDef.Controller.NPC, suitBuffList[i].buffID);
			}
		}
	}

	/// <summary>
	/// Buff lists are read from the level 1 config row, as DataCharacter.GetEquipBuffList does.
	/// </summary>
	private void AddEquipBuff(PVEDef.Controller _player)
	{
		PVEDef.PlayerData playerData = Main.scene.fightPVE.data.GetPlayerData(_player);
		if (playerData.equipDataList == null)
		{
			return;
		}
		for (int i = 0; i < playerData.equipDataList.Count; i++)
		{
			DefEquip.EquipData equipData = Main.config.equip.GetEquipData(playerData.equipDataList[i].ID, 1);
			if (equipData.ID != 0 && equipData.buffIDList != null)
			{
				for (int j = 0; j < equipData.buffIDList.Count; j++)
				{
					if (equipData.buffIDList[j] != 0)
					{
						Main.scene.fightPVE.buff.Add(_player, equipData.buffIDList[j]);
					}
				}
			}
		}
	}
}
