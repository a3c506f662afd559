/*
 * Fills one fight-record row and handles its buttons. SetInfo reads a PVPRecordInfo. When the
 * record's playerid is the current character, the left side gets the player's icon, name, rank
 * points, head frame, skills and equipment, and the right side gets the target's. The result and
 * time are set in every case. _setSkillInfo and _setEquipInfo parse the id and level strings and
 * collect the target's ids. The Copy button passes those ids to _copyInfoToPlayer, which equips
 * whichever of them the player owns. targetId drives the add-friend and right-info buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VALBEZA;

public class UiPagePvpHistoryItem : BaseUiPanel
{
    public UITexture[] TexIcon;             //头像
    public UISprite[] SprFrame;             //框
    public UILabel[] textInfoLeft;          //个人信息(名字,积分)
    public UILabel[] textInfoRight;
    public UILabel winner;                  //对战结果
    public UILabel time;                    //战斗时间
    public UILabel winnerPoint;             //获得的积分

    public IcoSkill[] skillIconLeft;		//技能图标
    public IcoSkill[] skillIconRight;
    public IcoEquip[] equipIconLeft;          //装备
    public IcoEquip[] equipIconRight;

    /// <summary>
    /// Set first in SetInfo, before the player check, so the buttons always act on the record's
    /// target.
    /// </summary>
    int targetId;                       //点击信息目标
    /// <summary>
    /// Holds the target's skill ids above zero, in slot order; _copyInfoToPlayer reads them.
    /// </summary>
    private List<int> targetSkillIdList = new List<int>();
    private List<int> targetEquipIdList = new List<int>();

    public void SetInfo(PVPRecordInfo _data)
    {
        targetId = _data.targetid;

        ConfigFightModel configFightModel = Main.config.fightModel;

        //判断左边是玩家的信息
        if (_data.playerid == Main.data.character.ID)
        {
            //设置双方的头像，积分，名字
            TexIcon[0].mainTexture = Main.netResource.GetImageFromAB(_data.piconid.ToString());
            TexIcon[1].mainTexture = Main.netResource.GetImageFromAB(_data.ticonid.ToString());
            textInfoLeft[0].text = _data.pname;
            textInfoLeft[1].text = _data.prankpoint.ToString();
            textInfoRight[0].text = _data.tname;
            textInfoRight[1].text = _data.trankpoint.ToString();

            // Both frames come from rank points through the same stage mapping that RankItem uses
            // for its head frame.
            SprFrame[0].spriteName = configFightModel.GetStageScoreInfo(_data.prankpoint).headFrame;
            SprFrame[1].spriteName = configFightModel.GetStageScoreInfo(_data.trankpoint).headFrame;

            winnerPoint.text = _data.paddpoint.ToString();

            // Both copy lists are emptied before the four parse calls, so ids from a record that a
            // reused row showed earlier do not leak into the copy.
            targetSkillIdList.Clear();
            targetEquipIdList.Clear();

            _setSkillInfo(_data.pskills, skillIconLeft, true);
            _setEquipInfo(_data.pitems, equipIconLeft, true);
            _setSkillInfo(_data.tskills, skillIconRight, false);
            _setEquipInfo(_data.titems, equipIconRight, false);
        }

        //设置胜败和时间
        string winnerWord = Main.config.language.GetInfoByIndex(1044);
        string loserWord = Main.config.language.GetInfoByIndex(1045);
        // A result of 0 shows language entry 1044 and any other value shows entry 1045, each
        // wrapped in an NGUI colour tag closed by "[-]".
        winner.text = _data.result == 0 ? "[F62358FF]" + winnerWord + "[-]" : "[3994F1FF]" + loserWord + "[-]";
        time.text = SystemTools.GetFormatTimeByTimestamp((int)_data.fighttime);
    }

    /// <summary>
    /// 战斗技能
    /// </summary>
    /// <param name="skillInfo">技能信息</param>
    void _setSkillInfo(string skillInfo,IcoSkill[] skillArray,bool isPlayer)
    {
        // The expected format is "ids|levels", each part comma-separated. For example
        // "101,0,205|3,1,2" shows skill 101 at level 3, hides slot 1 and shows skill 205 at level
        // 2. Without a level part every level stays 1, and a string with more than one "|" also
        // has its levels ignored.
        string[] skillGroups = skillInfo.Split('|');
        //技能id
        string[] strarrIds = skillGroups[0].Split(',');
        //技能等级
        string[] strarrLevels = new string[0];
        if (skillGroups.Length == 2)
        {
            strarrLevels = skillGroups[1].Split(',');
        }
        int id = 0;
        int lv = 1;
        // The loop runs over the icon slots, so the id part must hold at least as many entries as
        // there are slots.
        for (int i = 0; i < skillArray.Length; i++)
        {
            id = int.Parse(strarrIds[i]);
            if (strarrLevels.Length > 0)
            {
                lv = int.Parse(strarrLevels[i]);
            }

            // An id of 0 or below hides that slot.
            if (id > 0)
            {
                if (!isPlayer)
                {
                    // Only the rival's ids are kept for copying. SetInfo clears the list before
                    // the rival's skills are read.
                    targetSkillIdList.Add(id);
                }
                skillArray[i].SetInfo(Main.config.skill.GetSkillData(id, lv));
                skillArray[i].gameObject.SetActive(true);
                skillArray[i].clickFun = _itemCellClick;
            }
            else
            {
                skillArray[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The two _itemCellClick overloads are chosen by the clickFun delegate type of IcoSkill or
    /// IcoEquip.
    /// </summary>
    void _itemCellClick(IcoSkill icoSkill)
    {
        Main.scene.ui.SkillInfoTip.SetInfo(icoSkill.GetData());
    }

    void _itemCellClick(IcoEquip icoEquip)
    {
        Main.scene.ui.EquipInfoTip.SetInfo(icoEquip.GetData());
    }

    /// <summary>
    /// 设置装备信息
    /// </summary>
    /// <param name="equipInfo"></param>
    void _setEquipInfo(string equipInfo, IcoEquip[] equipArray, bool isPlayer)
    {
        string[] skillGroups = equipInfo.Split('|');
        //装备id
        string[] strarrIds = skillGroups[0].Split(',');
        //装备等级
        string[] strarrLevels = new string[0];
        if (skillGroups.Length == 2)
        {
            strarrLevels = skillGroups[1].Split(',');
        }

        int id = 0;
        int lv = 1;
        // Unlike skills, this loops over the parsed ids, so equipArray needs at least as many
        // slots as ids, and slots beyond the id count keep their earlier state.
        for (int i = 0; i < strarrIds.Length; i++)
        {
            id = int.Parse(strarrIds[i]);
            if (strarrLevels.Length > 0)
            {
                lv = int.Parse(strarrLevels[i]);
            }

            if (id > 0)
            {
                equipArray[i].SetInfo(Main.config.equip.GetEquipData(id, lv));
                equipArray[i].gameObject.SetActive(true);
                equipArray[i].clickFun = _itemCellClick;
                if (!isPlayer)
                    targetEquipIdList.Add(id);
            }
            else
                equipArray[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the player's loadout, then equips only the owned target ids and packs them into
    /// consecutive slots. For example, target skills 11, 12 and 13 with the player owning 11 and 13
    /// put 11 in slot 0 and 13 in slot 1. Equipment uses its own counter, which is reset to 0.
    /// </summary>
    void _copyInfoToPlayer()
    {
        int j = 0;

        Main.scene.ui.pageSkill.ClearSkillEquip();

        for (int i = 0, len = targetSkillIdList.Count; i < len; i++)
        {
            if (Main.data.skillData.IsHaveSkill(targetSkillIdList[i]))
            {
                Main.cmd.character.OnSkill(targetSkillIdList[i], j);
                Main.scene.ui.pageSkill.skillList.createSkillList.SetSkillObjStatus(targetSkillIdList[i], true);
                j++;
            }
        }
        j = 0;
        for (int i = 0, len = targetEquipIdList.Count; i < len; i++)
        {
            if (Main.data.equipData.IsHaveEquip(targetEquipIdList[i]))
            {
                Main.scene.ui.pageSkill.equipGrid.OnEquip(-1, targetEquipIdList[i], j);  
                Main.scene.ui.pageSkill.skillList.createEquipList.SetEquipObjStatus(targetEquipIdList[i], true);
                j++;
            }
        }
        // The grids are refreshed once, after all skill and equipment changes.
        Main.scene.ui.pageSkill.skillGrid.UpdateUi();
        Main.scene.ui.pageSkill.equipGrid.UpdateUi();
    }

    public override void ClickEvent(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            playBtnSound();

            // Buttons are matched by GameObject name, so renaming them in the scene stops their
            // handling.
            switch (obj.name)
            {
                case "BtnAddFriend":
                    {
                        //add friend
                        Main.cmd.friendChat.ManageFriend(3, targetId, string.Empty);
                        // The tip is shown right after the request is sent, without waiting for a
                        // reply.
                        Main.tips.AlertTip(Main.config.language.GetInfoByIndex(39017));
                    }
                    break;

                case "BtnLeftInfo":
                    {
                        Main.scene.ui.PlayerInfo.gameObject.SetActive(true);
                        // The left info button always shows the current character's details.
                        Main.cmd.character.PlayerDetailInfo(Main.data.character.ID);
                    }
                    break;
                case "BtnRightInfo":
                    {
                        // This row clears isShowControlFriend before opening details; RankItem
                        // sets it to true.
                        Main.data.friends.isShowControlFriend = false;
                        Main.scene.ui.PlayerInfo.gameObject.SetActive(true);
                        Main.cmd.character.PlayerDetailInfo(targetId);
                    }
                    break;
                case "BtnCopy":
                    {
                        _copyInfoToPlayer();
                        //提示已复制到玩家身上
                        Main.tips.AlertTip(Main.config.language.GetInfoByIndex(39115));
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
