/*
 * Wraps the scene's FightUiObj and gives the fight code one place to drive the player panels, the
 * head, the pop tip and the active-side textures. The constructor calls Init, which takes each
 * component from its referenced object once. Any reference that is missing leaves its field null,
 * and most calls check for that. Run forwards time to the pop tip. Update refreshes both player
 * panels and the head, but only while a fight scene exists. The cooldown methods send each call to
 * the panel for one side and then run Update so all panels show the new state.
 */
using UnityEngine;
using VALBEZA;

public class FightUi
{
    public FightUiObj uiObj;

    public FightUiFirstAttackTip firstAttackTip;
    public FightUiAttackAgainTip attackAgainTip;
    public FightUiSkillTip skillTip;
    public FightUiPopTip popTip;
    public FightUiPauseTip pauseTip;

    public FightUiPlayer playerMy;
    public FightUiPlayer playerNpc;
    public FightUiHead head;

    public FightUi(FightUiObj _uiObj)
    {
        uiObj = _uiObj;

        Init();
    }

    private void Init()
    {
        if (uiObj != null)
        {
            if (uiObj.attackAgainTip != null)
            {
                attackAgainTip = uiObj.attackAgainTip.GetComponent<FightUiAttackAgainTip>();
            }

            if (uiObj.skillTip != null)
            {
                skillTip = uiObj.skillTip.GetComponent<FightUiSkillTip>();
            }

            if (uiObj.playerMy != null)
            {
                playerMy = uiObj.playerMy.GetComponent<FightUiPlayer>();
            }
            
            if (uiObj.playerNpc != null)
            {
                playerNpc = uiObj.playerNpc.GetComponent<FightUiPlayer>();
            }

            if (uiObj.pauseTip != null)
            {
                pauseTip = uiObj.pauseTip.GetComponent<FightUiPauseTip>();
            }
            
            if (uiObj.head != null)
            {
                head = uiObj.head.GetComponent<FightUiHead>();
            }

            // The pop tip is built from uiObj itself rather than taken from a component, so it
            // exists whenever uiObj is non-null.
            popTip = new FightUiPopTip(uiObj);
        }

    }

    public void Destroy()
    {
    }

    public void Run(float _time)
    {
        if (popTip != null)
        {
            popTip.Run(_time);
        }
    }

    public void InitUi()
    {
        if (playerMy != null)
        {
            playerMy.SetPlayer(DefFight.Controller.PLAYER);
        }
        if (playerNpc != null)
        {
            playerNpc.SetPlayer(DefFight.Controller.NPC);
        }
    }

    public void Update()
    {
        if (Main.scene.fight != null)
        {
            // Both panels receive the same current controller value.
            DefFight.Controller controller = Main.scene.fight.controller.GetController();

            if (playerMy != null)
            {
                playerMy.UpdateInfo(controller);
            }
            if (playerNpc != null)
            {
                playerNpc.UpdateInfo(controller);
            }
            if (head != null)
            {
                head.UpdateInfo();
            }
        }
    }

    public void UpdataCd(DefFight.Controller _player)
    {
        if (_player == DefFight.Controller.NPC)
        {
            if (playerNpc != null)
            {
                playerNpc.UpdateCd();
            }
        }
        else if (_player == DefFight.Controller.PLAYER)
        {
            if (playerMy != null)
            {
                playerMy.UpdateCd();
            }
        }
        // The full refresh runs even when _player matches neither side.
        Update();
    }

    public void UpdataCd(DefFight.Controller _player, CD[] _cdArray)
    {
        if (_player == DefFight.Controller.NPC)
        {
            if (playerNpc != null)
            {
                playerNpc.UpdateCd(_cdArray);
            }
        }
        else if (_player == DefFight.Controller.PLAYER)
        {
            if (playerMy != null)
            {
                playerMy.UpdateCd(_cdArray);
            }
        }
        Update();
    }

    /// <summary>
    /// Unlike UpdataCd, this does not check whether the panels are null.
    /// </summary>
    public void StartCd(DefFight.Controller _player, int _skillID)
    {
        if (_player == DefFight.Controller.NPC)
        {
            playerNpc.StartCd(_skillID);
        }
        else if (_player == DefFight.Controller.PLAYER)
        {
            playerMy.StartCd(_skillID);
        }
        Update();
    }

    public void ChangeActive(DefFight.Controller _controller)
    {
        head.ChangeActiveRound(_controller);
        if (uiObj.myActiveTexture != null && uiObj.npcActiveTexture != null)
        {
            // When turnType is 1 the active-side texture is not opened, although the head has
            // already changed round.
            if (Main.scene.fight.pvpController.turnType != 1)
            {
                if (_controller == DefFight.Controller.NPC)
                {
                    uiObj.npcActiveTexture.Open();
                }
                else if (_controller == DefFight.Controller.PLAYER)
                {
                    uiObj.myActiveTexture.Open();
                }
            }
        }
    }
}
