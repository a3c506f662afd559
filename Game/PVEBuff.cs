/*
 * Keeps the active buffs of a PVE fight in two separate lists, one for the NPC side and one for
 * the player side, and routes every query and update to the list chosen by a PVEDef.Controller
 * value. Add reads each buff's stacking rule from Main.config.buff, then merges, appends or
 * replaces. Turn-driven calls (Skip, RoundDelay, Delete with no arguments) act only on the side
 * returned by GetCurrentPlayer, while Tirgger and the counting notifications reach both sides. A
 * separate flag records whether the current side gets an extra action; only AgainAction sets it
 * and only Clear resets it.
 */
using System.Collections.Generic;

public class PVEBuff
{
    /// <summary>
    /// Stays true across turns until Clear is called.
    /// </summary>
    bool isAgainAction; // 本回合是否再动一次

    List<PVEBuffItem> playerBuffList = new List<PVEBuffItem>();
    List<PVEBuffItem> npcBuffList = new List<PVEBuffItem>();

    public PVEBuff()
    {
        Init();
    }
    void Init()
    {
    }
    public void Destroy()
    {
    }
    /// <summary>
    /// Passes the timing code to every buff, NPC list first and then player list, so NPC buff
    /// effects for the same timing run before the player's.
    /// </summary>
    public void Tirgger(int _time)
    {
        for (int i = 0; i < npcBuffList.Count; ++i)
        {
            npcBuffList[i].Tirgger(_time);
        }
        for (int i = 0; i < playerBuffList.Count; ++i)
        {
            playerBuffList[i].Tirgger(_time);
        }
    }
    /// <summary>
    /// Acts only on the side whose turn it is; if GetCurrentPlayer returns any other controller
    /// value, nothing happens.
    /// </summary>
    public void Skip()
    {
        PVEDef.Controller player = Main.scene.fightPVE.player.GetCurrentPlayer();
        if (player == PVEDef.Controller.NPC) {
            for (int i = 0; i < npcBuffList.Count; ++i)
            {
                npcBuffList[i].Skip();
            }
        }
        else if (player == PVEDef.Controller.PLAYER) {
            for (int i = 0; i < playerBuffList.Count; ++i)
            {
                playerBuffList[i].Skip();
            }
        }
    }
    /// <summary>
    /// Removes the current side's buffs that report IsDel, destroying each one first. Buffs on the
    /// other side stay even if they are marked for deletion.
    /// </summary>
    public void Delete()
    {
        PVEDef.Controller player = Main.scene.fightPVE.player.GetCurrentPlayer();
        if (player == PVEDef.Controller.NPC)
        {
            // Walks backwards so RemoveAt does not shift an unvisited element into the current
            // index; with a forward loop, two expired buffs in a row would leave the second in
            // place.
            for (int i = npcBuffList.Count - 1; i >= 0; --i)
            {
                if (npcBuffList[i].IsDel())
                {
                    npcBuffList[i].Destroy();
                    npcBuffList[i] = null;
                    npcBuffList.RemoveAt(i);
                }
            }
        }
        else if (player == PVEDef.Controller.PLAYER)
        {
            for (int i = playerBuffList.Count - 1; i >= 0; --i)
            {
                if (playerBuffList[i].IsDel())
                {
                    playerBuffList[i].Destroy();
                    playerBuffList[i] = null;
                    playerBuffList.RemoveAt(i);
                }
            }
        }
    }
    /// <summary>
    /// Lets only the current side's buffs count down their rounds; the other side's buffs age on
    /// that side's own turn.
    /// </summary>
    public void RoundDelay()
    {
        PVEDef.Controller player = Main.scene.fightPVE.player.GetCurrentPlayer();
        if (player == PVEDef.Controller.NPC)
        {
            for (int i = 0; i < npcBuffList.Count; ++i)
            {
                npcBuffList[i].RoundDelay();
            }
        }
        else if (player == PVEDef.Controller.PLAYER)
        {
            for (int i = 0; i < playerBuffList.Count; ++i)
            {
                playerBuffList[i].RoundDelay();
            }
        }
    }
    /// <summary>
    /// The item is built before the config lookup, so its starting round count comes from
    /// PVEBuffItem. The data.over value picks the stacking rule: 1 adds rounds to an existing buff
    /// with the same ID, 2 keeps duplicates side by side, 3 replaces the old one. For any other
    /// over value the item is dropped and nothing is added.
    /// </summary>
    public void Add(PVEDef.Controller _player, int _buffID)
    {
        PVEBuffItem item = new PVEBuffItem(_buffID, _player);
        DefBuff.BuffData data = Main.config.buff.GetBuffData(_buffID);
        if (_player == PVEDef.Controller.NPC)
        {
            // Example: a buff already holding 2 rounds, added again with 3 rounds, ends with 5
            // rounds in one entry, and the early return means Tirgger(12) is not fired for a
            // merge.
            if (data.over == 1) // 叠加 回合数（手动在个人判断buffdata是否已存在，回合数相加）
            {
                for (int i = 0; i < npcBuffList.Count; ++i)
                {
                    if (npcBuffList[i].GetID() == _buffID)
                    {
                        npcBuffList[i].AddRound(item.GetRound());
                        return;
                    }
                }
                npcBuffList.Add(item);
                // Fires timing code 12 on the fight's buff manager only when a new entry really
                // joins the list.
                Main.scene.fightPVE.buff.Tirgger(12);
            }
            else if (data.over == 2) // 多个共存
            {
                npcBuffList.Add(item);
                Main.scene.fightPVE.buff.Tirgger(12);
            }
            else if (data.over == 3) // 覆盖原来的
            {
                // Delete removes only the first entry with this ID, so if older duplicates exist,
                // the rest stay.
                Delete(_player, _buffID);
                npcBuffList.Add(item);
                Main.scene.fightPVE.buff.Tirgger(12);
            }
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            if (data.over == 1) // 叠加 回合数（手动在个人判断buffdata是否已存在，回合数相加）
            {
                for (int i = 0; i < playerBuffList.Count; ++i)
                {
                    if (playerBuffList[i].GetID() == _buffID)
                    {
                        playerBuffList[i].AddRound(item.GetRound());
                        return;
                    }
                }
                playerBuffList.Add(item);
                Main.scene.fightPVE.buff.Tirgger(12);
            }
            else if (data.over == 2) // 多个共存
            {
                playerBuffList.Add(item);
                Main.scene.fightPVE.buff.Tirgger(12);
            }
            else if (data.over == 3) // 覆盖原来的
            {
                Delete(_player, _buffID);
                playerBuffList.Add(item);
                Main.scene.fightPVE.buff.Tirgger(12);
            }
        }
    }
    /// <summary>
    /// Stops after the first match; a list holding several copies of the same ID loses only the
    /// earliest one per call.
    /// </summary>
    public void Delete(PVEDef.Controller _player, int _buffID)
    {
        if (_player == PVEDef.Controller.NPC)
        {
            for (int i = 0; i < npcBuffList.Count; ++i)
            {
                if (npcBuffList[i].GetID() == _buffID)
                {
                    npcBuffList[i].Destroy();
                    npcBuffList[i] = null;
                    npcBuffList.RemoveAt(i);
                    return;
                }
            }
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            for (int i = 0; i < playerBuffList.Count; ++i)
            {
                if (playerBuffList[i].GetID() == _buffID)
                {
                    playerBuffList[i].Destroy();
                    playerBuffList[i] = null;
                    playerBuffList.RemoveAt(i);
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Destroys every buff of the side before emptying the list, so each item can release what it
    /// holds; a controller other than NPC or PLAYER leaves both lists untouched.
    /// </summary>
    public void DeleteAll(PVEDef.Controller _player)
    {
        if (_player == PVEDef.Controller.NPC)
        {
            for (int i = 0; i < npcBuffList.Count; ++i)
            {
                npcBuffList[i].Destroy();
                npcBuffList[i] = null;
            }
            npcBuffList.Clear();
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            for (int i = 0; i < playerBuffList.Count; ++i)
            {
                playerBuffList[i].Destroy();
                playerBuffList[i] = null;
            }
            playerBuffList.Clear();
        }
    }
    /// <summary>
    /// Removes every buff whose type equals _type, walking backwards for the same index reason as
    /// Delete. With _type 1 this clears what GetGoodBuffCount counts; with 2, what GetDeBuffCount
    /// counts.
    /// </summary>
    public void DeleteAllByType(PVEDef.Controller _player, int _type)
    {
        if (_player == PVEDef.Controller.NPC)
        {
            for (int i = npcBuffList.Count-1; i >= 0; --i)
            {
                if(npcBuffList[i].GetType()== _type)
                {
                    npcBuffList[i].Destroy();
                    npcBuffList[i] = null;
                    npcBuffList.RemoveAt(i);
                }
            }
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            for (int i = playerBuffList.Count-1; i >= 0; --i)
            {
                if (playerBuffList[i].GetType() == _type)
                {
                    playerBuffList[i].Destroy();
                    playerBuffList[i] = null;
                    playerBuffList.RemoveAt(i);
                }
            }
        }
    }
    /// <summary>
    /// Every buff on both sides is told about the skill, together with who used it, so a buff can
    /// count uses by its owner or by the opponent.
    /// </summary>
    public void AddUseSkillCount(int _skillID, PVEDef.Controller _player)
    {
        for (int i = 0; i < npcBuffList.Count; ++i)
        {
            npcBuffList[i].data.AddSkillUseCount(_skillID,_player);
        }
        for (int i = 0; i < playerBuffList.Count; ++i)
        {
            playerBuffList[i].data.AddSkillUseCount(_skillID, _player);
        }
    }
    /// <summary>
    /// Note the argument order changes on the way through: this method takes (type, count, player)
    /// but passes (type, player, count) to the buff data.
    /// </summary>
    public void AddDelGemCount(int _type, int _count, PVEDef.Controller _player)
    {
        for (int i = 0; i < npcBuffList.Count; ++i)
        {
            npcBuffList[i].data.AddDelGemCount(_type, _player, _count);
        }
        for (int i = 0; i < playerBuffList.Count; ++i)
        {
            playerBuffList[i].data.AddDelGemCount(_type, _player, _count);
        }
    }
    /// <summary>
    /// True as soon as any buff of the side has state 2; a side with no buffs, or an unknown
    /// controller, gives false.
    /// </summary>
    public bool IsStateSilence(PVEDef.Controller _player)
    {
        if (_player == PVEDef.Controller.NPC)
        {
            for (int i = 0; i < npcBuffList.Count; ++i)
            {
                if (npcBuffList[i].GetState() == 2)
                {
                    return true;
                }
            }
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            for (int i = 0; i < playerBuffList.Count; ++i)
            {
                if (playerBuffList[i].GetState() == 2)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// State 1 is the state this class treats as dizzy, also summed by GetDizzyRound.
    /// </summary>
    public bool IsStateDizzy(PVEDef.Controller _player)
    {
        if (_player == PVEDef.Controller.NPC)
        {
            for (int i = 0; i < npcBuffList.Count; ++i)
            {
                if (npcBuffList[i].GetState() == 1)
                {
                    return true;
                }
            }
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            for (int i = 0; i < playerBuffList.Count; ++i)
            {
                if (playerBuffList[i].GetState() == 1)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// State 3 is checked the same way as the other state queries: one matching buff is enough.
    /// </summary>
    public bool IsStateNoMagic(PVEDef.Controller _player)
    {
        if (_player == PVEDef.Controller.NPC)
        {
            for (int i = 0; i < npcBuffList.Count; ++i)
            {
                if (npcBuffList[i].GetState() == 3)
                {
                    return true;
                }
            }
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            for (int i = 0; i < playerBuffList.Count; ++i)
            {
                if (playerBuffList[i].GetState() == 3)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Matches on buff ID only, whatever the stacking rule or the remaining rounds.
    /// </summary>
    public bool IsHaveBuff(PVEDef.Controller _player, int _buffID)
    {
        if (_player == PVEDef.Controller.NPC)
        {
            for (int i = 0; i < npcBuffList.Count; ++i)
            {
                if (npcBuffList[i].GetID() == _buffID)
                {
                    return true;
                }
            }
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            for (int i = 0; i < playerBuffList.Count; ++i)
            {
                if (playerBuffList[i].GetID() == _buffID)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the live list, not a copy, so a caller that adds or removes entries changes this
    /// class's state; unknown controllers get null.
    /// </summary>
    public List<PVEBuffItem> GetBuffList(PVEDef.Controller _player)
    {
        if(_player == PVEDef.Controller.NPC)
        {
            return npcBuffList;
        }
        else if(_player == PVEDef.Controller.PLAYER)
        {
            return playerBuffList;
        }
        return null;
    }
    /// <summary>
    /// Returns 0 for a controller that is neither NPC nor PLAYER.
    /// </summary>
    public int GetBuffCount(PVEDef.Controller _player)
    {
        if (_player == PVEDef.Controller.NPC)
        {
            return npcBuffList.Count;
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            return playerBuffList.Count;
        }
        return 0;
    }
    /// <summary>
    /// Counts buffs whose type is 1; DeleteAllByType uses the same type numbers.
    /// </summary>
    public int GetGoodBuffCount(PVEDef.Controller _player)
    {
        int count = 0;
        if (_player == PVEDef.Controller.NPC)
        {
            for (int i = 0; i < npcBuffList.Count; ++i)
            {
                if(npcBuffList[i].GetType() == 1)
                {
                    count++;
                }
            }
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            for (int i = 0; i < playerBuffList.Count; ++i)
            {
                if(playerBuffList[i].GetType() == 1)
                {
                    count++;
                }
            }
        }
        return count;
    }
    /// <summary>
    /// Counts buffs whose type is 2, the counterpart of GetGoodBuffCount.
    /// </summary>
    public int GetDeBuffCount(PVEDef.Controller _player)
    {
        int count = 0;
        if (_player == PVEDef.Controller.NPC)
        {
            for (int i = 0; i < npcBuffList.Count; ++i)
            {
                if(npcBuffList[i].GetType() == 2)
                {
                    count++;
                }
            }
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            for (int i = 0; i < playerBuffList.Count; ++i)
            {
                if(playerBuffList[i].GetType() == 2)
                {
                    count++;
                }
            }
        }
        return count;
    }
    /// <summary>
    /// Sums the remaining rounds of all state-1 buffs, so overlapping stuns add up: two such buffs
    /// with 2 and 3 rounds left give 5, and none gives 0.
    /// </summary>
    public int GetDizzyRound(PVEDef.Controller _player)
    {
        int round = 0;
        if (_player == PVEDef.Controller.NPC)
        {
            for (int i = 0; i < npcBuffList.Count; ++i)
            {
                if(npcBuffList[i].GetState() == 1)
                {
                    round += npcBuffList[i].GetLeftRound();
                    
                }
            }
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            for (int i = 0; i < playerBuffList.Count; ++i)
            {
                if (playerBuffList[i].GetState() == 1)
                {
                    round += playerBuffList[i].GetLeftRound();
                }
            }
        }
        return round;
    }
    /// <summary>
    /// Reads the extra-action flag without clearing it; the flag stays set until Clear runs.
    /// </summary>
    public bool IsAgainAction() { return isAgainAction; }
    public void AgainAction() { isAgainAction = true; }
    public void Clear() { isAgainAction = false; }
}
