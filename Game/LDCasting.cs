/*
 * Runs scripted level actions. Casting walks a level info's casting list and, for each entry,
 * finds a public method of this class by the entry's function name and calls it with the entry's
 * integer parameters. The action methods read a target and amounts from fixed list positions. They
 * then change hit points, gem energy, gem types or buffs through the fight reached via
 * Main.scene.fightPVE. Target 1 is the player and target 2 the NPC; other targets change nothing,
 * and an entry naming no public method is skipped.
 */
using UnityEngine;
using System.Collections.Generic;

internal class LDCasting
{
    public LDCasting()
    {
    }

    public void Casting(DefPVEPlayModel.LDInfo _info)
    {
        if(_info.castingList != null)
        {
            for (int i = 0; i < _info.castingList.Count; i++)
            {
                // GetMethod(string) searches public members only, so configuration can reach the
                // public List<int> actions but never the private SetHp or SetMagic.
                System.Reflection.MethodInfo method = GetType().GetMethod(_info.castingList[i].function);
                if (method != null)
                {
                    object[] arr = { _info.castingList[i].parList };
                    method.Invoke(this, arr);
                }
            }
        }
    }

    public void AddHp(List<int> _praList)
    {
        // Parameters are [target, amount]; a null list or one shorter than two is ignored.
        if (_praList != null && _praList.Count >= 2)
        {
            int target = _praList[0];
            int hp = _praList[1];
            SetHp(target, hp);
        }
    }

    public void MinusHp(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            int target = _praList[0];
            int hp = _praList[1] * -1;
            SetHp(target, hp);
        }
    }

    /// <summary>
    /// Adds the signed delta to the target's hit points and writes the data back. Unlike SetMagic,
    /// nothing is clamped, so hit points can go below zero.
    /// </summary>
    private void SetHp(int _target, int _hp)
    {
        PVEDef.PlayerData p;
        if (_target == 1)
        {
            p = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
        }
        else if (_target == 2)
        {
            p = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);
        }
        else
        {
            return;
        }

        p.hp += _hp;
        Main.scene.fightPVE.data.SetPlayerData(p);
    }

    public void AddMagic(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 3)
        {
            int target = _praList[0];
            int magic = _praList[1];
            // Parameters are [target, amount, gem type]; type 100 becomes a random gem colour
            // before the change.
            int type = _praList[2];
            if (type == 100)
            {
                type = Main.scene.fightPVE.gem.GetRandomColorGemType();
            }
            SetMagic(target, magic, type);
        }
    }

    public void MinusMagic(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 3)
        {
            int target = _praList[0];
            int magic = _praList[1] * -1;
            int type = _praList[2];
            if (type == 100)
            {
                type = Main.scene.fightPVE.gem.GetRandomColorGemType();
            }
            SetMagic(target, magic, type);
        }
    }

    private void SetMagic(int _target, int _magic, int _type)
    {
        PVEDef.PlayerData p;
        if (_target == 1)
        {
            p = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.PLAYER);
        }
        else if (_target == 2)
        {
            p = Main.scene.fightPVE.data.GetPlayerData(PVEDef.Controller.NPC);
        }
        else
        {
            return;
        }

        // Codes 0, 1, 2, 3 and 9 select red, blue, yellow, green and purple energy. Any other code
        // changes no energy but still passes through the clamp and write-back.
        if (_type == 0)
        {
            p.redEnergy += _magic;
        }
        else if (_type == 1)
        {
            p.blueEnergy += _magic;
        }
        else if (_type == 2)
        {
            p.yellowEnergy += _magic;
        }
        else if (_type == 3)
        {
            p.greenEnergy += _magic;
        }
        else if (_type == 9)
        {
            p.purpleEnergy += _magic;
        }

        // Each energy is floored at zero with no upper limit. For example, red 3 after MinusMagic
        // [1, 5, 0] gives 3 - 5 = -2, which is stored as 0.
        if (p.redEnergy < 0)
        {
            p.redEnergy = 0;
        }

        if (p.blueEnergy < 0)
        {
            p.blueEnergy = 0;
        }

        if (p.yellowEnergy < 0)
        {
            p.yellowEnergy = 0;
        }

        if (p.greenEnergy < 0)
        {
            p.greenEnergy = 0;
        }

        if (p.purpleEnergy < 0)
        {
            p.purpleEnergy = 0;
        }

        Main.scene.fightPVE.data.SetPlayerData(p);
    }

    public void ChangeAllGemByType(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            // Parameters are [source type, target type]; only the source may be 100 for a random
            // colour, and every gem of that type is changed.
            int typeFrom = _praList[0];
            int typeTo = _praList[1];

            if (typeFrom == 100)
            {
                typeFrom = Main.scene.fightPVE.gem.GetRandomColorGemType();
            }

            List<PVEDef.GemSimpleData> saveList = Main.scene.fightPVE.gem.GetGemSimpleDataListByType(typeFrom);
            for (int i = 0; i < saveList.Count; i++)
            {
                Main.scene.fightPVE.gem.ChangeType(saveList[i].col, saveList[i].row, typeTo);
            }
        }
    }

    public void ChangeGemType(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            // Parameters are [number of gems, target type]; cells are drawn at random until enough
            // changes succeed.
            int count = _praList[0];
            int typeTo = _praList[1];
            int index = 0;
            HashSet<int> triedCells = new HashSet<int>();
            // The loop ends after count changes have been applied, or once every cell has been
            // tried since the last change without any of them being changeable.
            while (index < count && triedCells.Count < PVEDef.COL * PVEDef.ROW)
            {
                int col = Random.Range(0, PVEDef.COL);
                int row = Random.Range(0, PVEDef.ROW);
                // The key col * ROW + row is unique per cell, so triedCells counts distinct cells
                // probed since the last change, and repeat draws of a cell do not add to it.
                triedCells.Add(col * PVEDef.ROW + row);
                PVEGemItem gem = Main.scene.fightPVE.gem.GetGem(col, row);
                if (gem != null && gem.isEnabled && gem.type != typeTo)
                {
                    // The new type is first written into this cell's entry in the column and row
                    // gem lists, so the check below tests those lines as they would be after the
                    // change.
                    List<PVEDef.GemSimpleData> saveCowList = Main.scene.fightPVE.gem.GetGemSimpleDataListByCol(col);
                    if (saveCowList != null)
                    {
                        for (int i2 = 0; i2 < saveCowList.Count; i2++)
                        {
                            if (saveCowList[i2].col == col)
                            {
                                if (saveCowList[i2].row == row)
                                {
                                    PVEDef.GemSimpleData saveCow = saveCowList[i2];
                                    saveCow.type = typeTo;
                                    saveCowList[i2] = saveCow;
                                    break;
                                }
                            }
                        }
                    }

                    List<PVEDef.GemSimpleData> saveRowList = Main.scene.fightPVE.gem.GetGemSimpleDataListByRow(row);
                    if (saveRowList != null)
                    {
                        for (int i2 = 0; i2 < saveRowList.Count; i2++)
                        {
                            if (saveRowList[i2].col == col)
                            {
                                if (saveRowList[i2].row == row)
                                {
                                    PVEDef.GemSimpleData saveRow = saveRowList[i2];
                                    saveRow.type = typeTo;
                                    saveRowList[i2] = saveRow;
                                    break;
                                }
                            }
                        }
                    }

                    // The gem changes only if IsHaveDel is false for both patched lists; a
                    // rejected cell stays counted. After a success triedCells is cleared so every
                    // cell can be drawn again. For example, with count 3 and no qualifying cell,
                    // the loop ends once all COL * ROW cells have been drawn.
                    if (!Main.scene.fightPVE.delete.IsHaveDel(saveCowList) &&
                        !Main.scene.fightPVE.delete.IsHaveDel(saveRowList))
                    {
                        Main.scene.fightPVE.gem.ChangeType(col, row, typeTo);
                        index++;
                        triedCells.Clear();
                    }
                }
            }
        }
    }

    public void AddBuff(List<int> _praList)
    {
        if (_praList != null && _praList.Count >= 2)
        {
            int target = _praList[0];
            int buffId = _praList[1];
            if (target == 1)
            {
                Main.scene.fightPVE.buff.Add(PVEDef.Controller.PLAYER, buffId);
            }
            else if (target == 2)
            {
                Main.scene.fightPVE.buff.Add(PVEDef.Controller.NPC, buffId);
            }
            else
            {
                return;
            }
        }
    }
}
