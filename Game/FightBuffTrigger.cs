/*
 * Decides whether a buff cast fires at a given timing. The caller passes a timing code, the
 * controller whose event it is, and the cast data. Trigger returns true only when the cast's time
 * equals that code and that code's own check passes. Each code requires a particular side, either
 * mine or the other one fixed at construction. Some codes also require the recent round data to
 * show damage, recovery or an energy change, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

/// <summary>
/// 触发器(发动时机).
/// </summary>
public class FightBuffTrigger
{
    private DefFight.Controller myController;          // 我
    private DefFight.Controller anotherController;    // 另外玩家

    public FightBuffTrigger(DefFight.Controller _myController, DefFight.Controller _anotherController)
    {
        // Fixes which controller counts as my side and which as the other side for every later
        // Trigger call.
        myController = _myController;
        anotherController = _anotherController;
        Init();
    }

    /// <summary>
    /// 初始化.
    /// </summary>
    private void Init()
    {
    }

    /// <summary>
    /// 销毁.
    /// </summary>
    public void Destroy()
    {
    }

    /// <summary>
    /// 触发.
    /// </summary>
    public bool Trigger(int _timeType,DefFight.Controller _controller, DefBuff.BuffCasting _castingData)
    {
        // A cast whose time differs from the requested timing never fires, so each cast reacts to
        // a single timing code.
        if (_castingData.time != _timeType)
        {
            return false;
        }
        // Codes 1, 19, 2, 10, 17 and 20 fire on my side's event alone; codes 3, 11, 18 and 21 fire
        // on the other side's event; code 12 fires for either side.
        if ((_timeType == 1) && (_controller == myController))
        {
            return true;
        }
        else if ((_timeType == 19) && (_controller == myController))
        {
            return true;
        }
        else if ((_timeType == 2) && (_controller == myController))
        {
            return true;
        }
        else if ((_timeType == 3) && (_controller == anotherController))
        {
            return true;
        }
        else if ((_timeType == 4) && (_controller == myController))
        {
            // Codes 4 and 7 fire on my event only when the other side's round damage is above
            // zero; zero damage falls through to false.
            if (Main.scene.fight.data.GetRoundData(anotherController).damage > 0)
            {
                return true;
            }
        }
        else if ((_timeType == 5) && (_controller == anotherController))
        {
            // Codes 5 and 6 are the mirror case: they need the other side's event together with my
            // round damage above zero.
            if (Main.scene.fight.data.GetRoundData(myController).damage > 0)
            {
                return true;
            }
        }
        else if ((_timeType == 6) && (_controller == anotherController))
        {
            if (Main.scene.fight.data.GetRoundData(myController).damage > 0)
            {
                return true;
            }
        }
        else if ((_timeType == 7) && (_controller == myController))
        {
            if (Main.scene.fight.data.GetRoundData(anotherController).damage > 0)
            {
                return true;
            }
        }
        else if ((_timeType == 8) && (_controller == myController))
        {
            // Code 8 needs my recovery above zero on my event, and code 9 needs the other side's
            // recovery above zero on its event.
            if (Main.scene.fight.data.GetRoundData(myController).recovery > 0)
            {
                return true;
            }
        }
        else if ((_timeType == 9) && (_controller == anotherController))
        {
            if (Main.scene.fight.data.GetRoundData(anotherController).recovery > 0)
            {
                return true;
            }
        }
        else if ((_timeType == 10) && (_controller == myController))
        {
            return true;
        }
        else if ((_timeType == 11) && (_controller == anotherController))
        {
            return true;
        }
        else if (_timeType == 12)
        {
            return true;
        }
        else if ((_timeType == 13) && (_controller == myController))
        {
            // Any one of the five round energy values above zero is enough; for example, red 0
            // with blue 2 fires.
            DefFight.FightPlayerData data = Main.scene.fight.data.GetRoundData(myController);
            if ((data.redEnergy > 0) ||
                (data.blueEnergy > 0) ||
                (data.yellowEnergy > 0) ||
                (data.greenEnergy > 0) ||
                (data.purpleEnergy > 0))
            {
                return true;
            }
        }
        else if ((_timeType == 14) && (_controller == myController))
        {
            // Mirror of code 13: any round energy value below zero fires.
            DefFight.FightPlayerData data = Main.scene.fight.data.GetRoundData(myController);
            if ((data.redEnergy < 0) ||
                (data.blueEnergy < 0) ||
                (data.yellowEnergy < 0) ||
                (data.greenEnergy < 0) ||
                (data.purpleEnergy < 0))
            {
                return true;
            }
        }
        else if ((_timeType == 15) && (_controller == anotherController))
        {
            // Codes 15 and 16 repeat codes 13 and 14, using the other side's event and round data.
            DefFight.FightPlayerData data = Main.scene.fight.data.GetRoundData(anotherController);
            if ((data.redEnergy > 0) ||
                (data.blueEnergy > 0) ||
                (data.yellowEnergy > 0) ||
                (data.greenEnergy > 0) ||
                (data.purpleEnergy > 0))
            {
                return true;
            }
        }
        else if ((_timeType == 16) && (_controller == anotherController))
        {
            DefFight.FightPlayerData data = Main.scene.fight.data.GetRoundData(anotherController);
            if ((data.redEnergy < 0) ||
                (data.blueEnergy < 0) ||
                (data.yellowEnergy < 0) ||
                (data.greenEnergy < 0) ||
                (data.purpleEnergy < 0))
            {
                return true;
            }
        }
        else if ((_timeType == 17) && (_controller == myController))
        {
            return true;
        }
        else if ((_timeType == 18) && (_controller == anotherController))
        {
            return true;
        }
        else if ((_timeType == 20) && (_controller == myController))
        {
            return true;
        }
        else if ((_timeType == 21) && (_controller == anotherController))
        {
            return true;
        }
        // Unknown codes, the wrong side, and failed data checks all end here with false.
        return false;
    }
}
