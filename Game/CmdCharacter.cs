/*
 * Sends character-related requests to the server and applies its replies. Each request method
 * fills a CS_ protocol object, wraps it in a Message, serializes it with ToBytes and passes the
 * bytes to LoginService.CurrentService().SendCmd. Each Rt method takes the matching SC_ reply and
 * updates Main.data, Main.config or the UI under Main.scene. Most replies carry a result field
 * where 0 means success and negative values mean failures. Several replies chain further requests,
 * such as refetching character data, the equip bag or the bag list, so local state follows the
 * server after a change.
 */
using UnityEngine;
using ProtocolClient;
using System.Text;
using VALBEZA;
using static DefGoods;
using static NetService;

/// <summary>
/// Calls itself through Main.cmd.character in RtApplyKey and RtStrengthenLevel, so the instance is
/// expected to be registered there.
/// </summary>
public class CmdCharacter : CmdBase
{
    /// <summary>
    /// Set by RenameNickname and read by RtRenameNickname, because the rename reply does not say
    /// which rename UI started it. Each request overwrites it, so overlapping renames share one
    /// value.
    /// </summary>
    private bool isFreeAlterNickName = false;
    /// <summary>
    /// 构造函数
    /// </summary>
    public CmdCharacter()
    {

    }

    /// <summary>
    /// Requests the role list; RtGetCharacterList passes the reply on.
    /// </summary>
    public  void GetCharacterList()
    {
        CS_RoleList buff = new CS_RoleList();

        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();

        LoginService.CurrentService().SendCmd(bytes);
    }

    public void RtGetCharacterList(SC_RoleList _characterList)
    {
        // A role list that arrives when no loading scene exists is dropped.
        if (Main.scene.loading != null)
        {
            Main.scene.loading.CheckCharacterList(_characterList.list);
        }

    }

    /// <summary>
    /// Asks the server for a random nickname for the given gender; RtGetNickname fills it into the
    /// rename page.
    /// </summary>
    public void GetNickname(sbyte _gender)
    {
        CS_GenNickname buff = new CS_GenNickname();

        buff.sex = _gender;

        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();

        LoginService.CurrentService().SendCmd(bytes);
    }

    public void RtGetNickname(SC_GenNickname _buff)
    {
        // Empty names are skipped, so the rename field keeps its current text.
        if (!string.IsNullOrEmpty(_buff.name) && Main.scene.ui != null)
        {
            Main.scene.ui.pagePvp.UiRename.SetRandomName(_buff.name);
        }
    }    


    /// <summary>
    /// Sends the name already stored in Main.data.character, so that must be set before calling.
    /// Gender is sent as 0 and icon as 25, and language comes from MonoTool.languageType.
    /// </summary>
    public void CreateCharacter()
    {
        CS_CreateRole buff = new CS_CreateRole();

        buff.name = Main.data.character.name;
        buff.gender = 0;
        buff.languageType = (sbyte)MonoTool.languageType;
        buff.iconId = 25;

        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();

        LoginService.CurrentService().SendCmd(bytes);
    }

    public void RtCreateCharacter(SC_CreateRole _buff)
    {
        // Only result 0 hands the new role to the loading scene.
        if (_buff.result == 0)
        {
            if (Main.scene.loading != null)
            {
                Main.scene.loading.CreateComplete(_buff.role);
            }
        }
        else
        {
            ConfigLanguage language = Main.config.language;

            // The failure text starts with language entry 1006 and then gets entry 1007 for -1,
            // entry 1008 for -2, or the raw code for anything else, e.g. result -5 appends "-5".
            string str = language.GetInfoByIndex(1006);

            if (_buff.result == -1)
            {
                str += language.GetInfoByIndex(1007);
            }
            else if (_buff.result == -2)
            {
                str += language.GetInfoByIndex(1008);
            }
            else
            {
                str += _buff.result;
            }

            if (Main.scene.currentScene != null)
            {
            }
        }
    }

    /// <summary>
    /// Fetches the full role detail; many replies below call this again to refresh the character
    /// after a change.
    /// </summary>
    public void GetCharacterData()
    {
        CS_RoleDetail buff = new CS_RoleDetail();

        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();

        LoginService.CurrentService().SendCmd(bytes);
    }

    public void RtGetCharacterData(SC_RoleDetail _buff)
    {
        // Nothing is saved or redrawn unless result is 0.
        if (_buff.result == 0)
        {
            if (Main.data!=null)
            {
                Main.data.character.SaveCharacterData(_buff);
            }


            // The top bar is only updated when the skill page exists as well.
            if (Main.scene.ui!=null&&Main.scene.ui.pageSkill!=null)
            {
                SceneUi ui = Main.scene.ui;
                ui.pageSkill.UpdateUi();
                ui.UpdateTopBarUI();
            }
        }
    }

    public void GetCharacterSkillList(sbyte _career)
    {
        CS_ListSkills buff = new CS_ListSkills();

        // The career value is sent as the skill list type.
        buff.type = _career;

        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();
        LoginService.CurrentService().SendCmd(bytes);
    }

    public void RtGetCharacterSkillList(SC_ListSkills _buff)
    {
        if (Main.data != null)
        {
            Main.data.character.SaveSkillList(_buff);
        }
    }

    /// <summary>
    /// Sends an equip request without setting idx.
    /// </summary>
    public void OnEquip(string _pID)
    {
        CS_AvatarItemOn buff = new CS_AvatarItemOn();
        buff.pId = _pID;

        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();
        LoginService.CurrentService().SendCmd(bytes);      
    }

    /// <summary>
    /// 穿戴装备
    /// </summary>
    /// <param name="_pID"></param>
    /// <param name="_index"></param>
    public void OnEquip(string _pID, int _index)
    {
        CS_AvatarItemOn buff = new CS_AvatarItemOn();
        buff.pId = _pID;
        // The index is narrowed to sbyte, so values outside -128 to 127 wrap around.
        buff.idx = (sbyte)_index;

        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();
        LoginService.CurrentService().SendCmd(bytes);
    }

    public void RtOnEquip(SC_AvatarItemOn _buff)
    {

    }

    public void OffEquip(string _pID)
    {
        CS_AvatarItemOff buff = new CS_AvatarItemOff();

        buff.pId = _pID;
        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();

        LoginService.CurrentService().SendCmd(bytes);

    }

    public void RtOffEquip(SC_AvatarItemOff _buff)
    {
        // On success both the character detail and the equip bag are requested again so the client
        // matches the server; on failure language entry 1011 is logged.
        if (_buff.result == 0)
        {
            //请求角色信息
            GetCharacterData();

            if (Main.cmd != null)
            {
                Main.cmd.equip.GetEquipBag();
            }            
        }
        else 
        {
            ConfigLanguage language = Main.config.language;

            string str = language.GetInfoByIndex(1011);

            if (Main.scene.currentScene != null)
            {
            }

            Debug.Log(str);
        }  
    }

    /// <summary>
    /// Picks the slot: the selected slot when it is not 0, otherwise the first empty slot from
    /// GetEnptySkillSlotIndex. A result of -1 is sent as 0, e.g. no selected slot and no empty slot
    /// sends slot 0.
    /// </summary>
    public void OnSkill(int _skillID)
    {
        CS_SkillOn buff = new CS_SkillOn();
        buff.skillId = _skillID;

        if (Main.data.character.selectSkillSlotIndex != 0)
        {
            buff.slotIndex = (sbyte)Main.data.character.selectSkillSlotIndex;
        }
        else
        {
            buff.slotIndex = (sbyte)Main.data.character.GetEnptySkillSlotIndex();

            if (buff.slotIndex == -1)
            {
                buff.slotIndex = 0;
            }
        }
        
        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();
        LoginService.CurrentService().SendCmd(bytes);
    }

    public void OnSkill(int skillId, int _slotIndex)
    {
        // Changes the local skill group before sending, so the client shows the new layout without
        // waiting for the reply.
        Main.data.character.AlterSkillGroup(skillId, _slotIndex);

        CS_SkillOn buff = new CS_SkillOn();
        buff.skillId = skillId;

        buff.slotIndex = (sbyte)_slotIndex;

        
        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();
        LoginService.CurrentService().SendCmd(bytes);
    }

    public void RtOnSkill(SC_SkillOn _buff)
    {

    }

    /// <summary>
    /// Sends a request with no fields set.
    /// </summary>
    public void SkillAndItemClear()
    {
        CS_SkillAndItemOff buff = new CS_SkillAndItemOff();

        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();
        LoginService.CurrentService().SendCmd(bytes);
    }

    public void OffSkill(int _skillID)
    {
        CS_SkillOff buff = new CS_SkillOff();
        // The slot is looked up locally from the skill ID; only the slot index is sent.
        buff.slotIndex = (sbyte)Main.data.character.GetSkillSlotIndex(_skillID);        

        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();
        LoginService.CurrentService().SendCmd(bytes);
    }

    public void RtOffSkill(SC_SkillOff _buff)
    {
        // Success is followed by a fresh character detail request.
        if (_buff.result == 0)
        {
            GetCharacterData();
        }
        else
        {
            
        }
    }

    /// <summary>
    /// Requests the skill slot list.
    /// </summary>
    public void GetMySkillSlotList()
    {
        CS_MySkillSlotList buff = new CS_MySkillSlotList();

        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();
        LoginService.CurrentService().SendCmd(bytes);
    }

    public void RtGetMySkilSlotlList(SC_MySkillSlotList _buff)
    {
        if( (_buff.list != null) && (Main.data.character != null))
        {
            
        }
    }

    public void GetMyHaveSkillList()
    {
        CS_MySkills buff = new CS_MySkills();

        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();
        LoginService.CurrentService().SendCmd(bytes);
    }

    public void RtGetMyHaveSkillList(SC_MySkills _buff)
    {
        // A null list is ignored; otherwise the skills are saved to Main.data.skillData when a
        // character exists and the skill page is redrawn if present.
        if( _buff.list != null)
        {
            if (Main.data.character != null)
            {
                Main.data.skillData.SaveHaveSkillList(_buff);
            }
               
            if (Main.scene.ui != null && Main.scene.ui.pageSkill != null)
            {
                Main.scene.ui.pageSkill.UpdateUi();
            }
        }
    }


    /// <summary>
    /// A level-up notice is answered by refetching the character detail.
    /// </summary>
    public void RtLevelUp(SC_NotifyLevelUp _buff)
    {

        GetCharacterData();
    }

    public void AvatarSetChange(sbyte _current)
    {
        CS_ChangeAvatarSkillSet buff = new CS_ChangeAvatarSkillSet();
        // The chosen set id is sent as an sbyte.
        buff.id = _current;

        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();
        LoginService.CurrentService().SendCmd(bytes);
    }

    public void RtAvatarSetChange(SC_ChangeAvatarSkillSet _buff)
    {

    }

    /// <summary>
    /// Sends CS_VipFunction with functiontype 0; PveAlive sends the same message with functiontype
    /// 1.
    /// </summary>
    public void BuyVip()
    {
        CS_VipFunction message = new CS_VipFunction();
        message.functiontype = 0;
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    public void PveAlive()
    {
        CS_VipFunction message = new CS_VipFunction();
        message.functiontype = 1;
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    public void GetVipInfo()
    {
        CS_VipInfo message = new CS_VipInfo();
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    /// <summary>
    /// On success the VIP info is saved and, inside a PVE fight, the player's revive completes; on
    /// failure the revive fails. The top bar VIP info is refreshed either way.
    /// </summary>
    public void RtUpdateVipInfo(SC_VipFunction _buff)
    {
        if (_buff.result == 0)
        {
            Main.data.character.SaveVipInfo(_buff.vipInfo);

            if (Main.scene.fightPVE != null)
            {
                Main.scene.fightPVE.player.revive.ReviveComplate();
            }
        }
        else
        {
            if (Main.scene.fightPVE != null)
            {
                Main.scene.fightPVE.player.revive.ReviveFail();
            }
        }

        if (Main.scene.ui != null)
        {
            Main.scene.ui.topBar.SetVipInfo();
        }
    }

    /// <summary>
    /// Saves the VIP info without checking a result code.
    /// </summary>
    public void RtGetVipInfo(SC_VipInfo _buff)
    {
        Main.data.character.SaveVipInfo(_buff.vipInfo);
        if (Main.scene.ui != null)
        {
            Main.scene.ui.pageShop.uiCharge.uiBuyVip.RefreshVipStatus();
        }            
    }

    public void RenameNickname(string _name,bool isFree)
    {
        // Stored before sending because RtRenameNickname needs it and the reply does not carry it.
        this.isFreeAlterNickName = isFree;
        CS_ModifyName message = new CS_ModifyName();

        message.name = _name;

        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    public void RtRenameNickname(SC_ModifyName buff)
    {
        // On success the name is saved, the global alter-name count goes up by one and both the
        // top bar and the personal info name are updated.
        if (buff.result == 0)
        {
            Main.data.character.SaveNickname(buff.name);
            Main.config.global.alterNameInfo.alterNameCount++;

            Main.scene.ui.UpdateTopBarUI();

            Main.scene.ui.PersonalInfo.gameObject.GetComponent<UiPlayerInfo>().ShowName(buff.name);
        }

        ConfigLanguage language = Main.config.language;
        string str = string.Empty;
        // Only -1 and -2 get a text; other failure codes leave it empty.
        if (buff.result == -1)
        {
            str = language.GetInfoByIndex(1016);
        }
        else if (buff.result == -2)
        {
            str = language.GetInfoByIndex(1017);
        }

        // The stored flag picks the UI: the free path closes the rename page or shows an alert,
        // the other path hides the alter-name panel or shows the error in it.
        if (isFreeAlterNickName)
        {
            if (buff.result == 0)
            {
                Main.scene.ui.pagePvp.UiRename.ReNameOver();                
            }
            else
            {
                //失败提示
                Main.tips.AlertTip(str, null, "提示");
            }
        }
        else
        {
            if (buff.result == 0)
            {
                Main.scene.ui.PersonalInfo.AlterName.HidePanel();
            }
            else
            {
                //失败提示
                Main.scene.ui.PersonalInfo.AlterName.ShowError(str);
            }
        }        
    }

    public void ModifyHeadIcon(int iconId)
    {
        CS_ModifyIconId message = new CS_ModifyIconId();
        // The icon id is sent as an int; RtModifyHeadIcon stores it as a string on success.
        message.IconId = iconId;
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    public void RtModifyHeadIcon(SC_ModifyIconId _buff)
    {
        if (_buff.result == 0)
        {
            Main.data.character.headicon = _buff.IconId.ToString();
        }
    }

    public void PlayerDetailInfo(int playerId)
    {
        CS_PlayerDetailInfo message = new CS_PlayerDetailInfo();
        message.playerid = playerId;
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    /// <summary>
    /// The detail is shown in whichever of PlayerInfo or PersonalInfo is active, checking
    /// PlayerInfo first; if neither is active it is dropped.
    /// </summary>
    public void RtPlayerDetailInfo(SC_PlayerDetailInfo buff)
    {
        if (buff.result == 0)
        {
            SceneUi ui = Main.scene.ui;
            if (ui.PlayerInfo.gameObject.activeSelf)
            {
                ui.PlayerInfo.SetInfo(buff.playerDetailInfo);
            }
            else if (ui.PersonalInfo.gameObject.activeSelf)
            {
                ui.PersonalInfo.gameObject.GetComponent<UiPlayerInfo>().SetInfo(buff.playerDetailInfo);
            }
        }
    }

    public void PlayerPower(int playerId)
    {
        CS_PlayerPowerInfo message = new CS_PlayerPowerInfo();
        message.playerid = playerId;
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    public void RtPlayerPowerInfo(SC_PlayerPowerInfo buff)
    {
        // All power updates are skipped when no UI scene exists.
        if (Main.scene.ui != null)
        {
            // When isFullPower is 0 the remain time is set to 0 before it is stored.
            if (buff.isFullPower == (sbyte)0)
            {
                buff.powerRemainTime = 0;
            }

            Main.data.character.power.remainTime = buff.powerRemainTime;
            Main.data.character.power.power = buff.power;
            Main.data.character.power.total = buff.powerMax;

            Main.scene.ui.pagePve.SetPower();
        }
    }

    /// <summary>
    /// Sends a power exchange request with no fields set.
    /// </summary>
    public void BuyPower()
    {
        CS_PowerExchange message = new CS_PowerExchange();
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    public void RtBuyPower(SC_PowerExchange buff)
    {
        // On success the character detail and then the power info for the current character's ID
        // are requested; -1 shows language entry 1018; other codes do nothing.
        if (buff.result == 0)
        {
            GetCharacterData();
            PlayerPower(Main.data.character.ID);
        }
        else if (buff.result == -1)
        {
            ConfigLanguage language = Main.config.language;
            Main.tips.AlertTip(language.GetInfoByIndex(1018), null, "提示");
        }
    }

    public void RtNotifyMessage(SC_NOTIFY _buff)
    {
        if (!string.IsNullOrEmpty(_buff.message))
        {
            // Non-empty server notices are shown for 10 seconds.
            Main.tips.AlertNotify(_buff.message, 10f);
        }
    }    

    /// <summary>
    /// Sends the entered key string; RtApplyKey handles the result.
    /// </summary>
    public void AppleKey(string keyStr)
    {
        CS_ApplyKey message = new CS_ApplyKey();
        message.key = keyStr;
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    public void RtApplyKey(SC_ApplyKey buff)
    {
        string str = string.Empty;
        switch (buff.result)
        {
            // Result 0 lists each reward and returns early, skipping the shared alert below.
            case 0:
                //领取成功
                Item[] items = buff.reward.items;
                // Builds name+count for each item with no separator, e.g. two items give "A+1B+3".
                for (int i = 0; i < items.Length; i++)
                {
                    GoodsData goodsData = Main.config.goods.GetGoodsData(items[i].itemId);
                    str +=  goodsData.name;

                    str = str + "+" + items[i].count;
                }

                //刷新头像信息
                Main.cmd.character.GetCharacterData();
                Main.cmd.bag.GetBagList();

                Main.tips.AlertTip(str, null, "领取成功");
                return;
            // Codes -1 to -4 each pick a chineseWords entry; any other code falls through with an
            // empty text.
            case -2:
                //未登录
                str = Main.config.chineseWords.GetInfoByIndex(6).info;
                break;
            case -1:
                //key已领取
                str = Main.config.chineseWords.GetInfoByIndex(4).info;
                break;
            case -3:
                //兑换码不正确
                str = Main.config.chineseWords.GetInfoByIndex(7).info;
                break;
            case -4:
                //领取次数已用完
                str = Main.config.chineseWords.GetInfoByIndex(5).info;
                break;
        }
        Main.tips.AlertTip(str, null, "提示");
    }

    /// <summary>
    /// The enum is sent as its int value.
    /// </summary>
    public void SetLanguageType(MonoTool.langType type)
    {
        CS_LanguageType message = new CS_LanguageType();
        message.type = (int)type;
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    public void RtLanguageType(SC_LanguageType buff)
    {
        
    }

    public void RtMoneyChange(SC_OnCurrencyChange _buff)
    {
        // The current gold from the reply is narrowed to int before it is stored.
        Main.data.bag.SetGold((int)_buff.currentGold);
    }

    /// <summary>
    /// Adds the gold to the character, tells the charge page which purchase finished, refetches the
    /// bag and sets gold to the server total.
    /// </summary>
    public void RtChargeSuccess(SC_NotifyPaymentDone buff)
    {
        Main.data.character.ChargeGold(buff.gold);
        Main.scene.ui.pageShop.uiCharge.PaymentDone(buff.buyId);
        Main.cmd.bag.GetBagList();
        Main.data.bag.SetGold((int)buff.total);

        // Card group purchases also refetch the equip bag and the owned skill list.
        if (Main.data.cardGroup.IsCardGroupItem(buff.buyId))
        {
            Main.cmd.equip.GetEquipBag();
            Main.cmd.character.GetMyHaveSkillList();
        }

        Main.scene.ui.UpdateTopBarUI();
    }

    /// <summary>
    /// headIcon is sent as iconId, wxUnionid as originId and bindType as an sbyte.
    /// </summary>
    public void LinkWeiXin(string name, string headIcon, string wxUnionid, int bindType)
    {
        CS_LinkDevice message = new CS_LinkDevice();
        message.type = (sbyte)bindType;
        message.nickName = name;
        message.iconId = headIcon;
        message.originId = wxUnionid;
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    public void RtLinkSuccess(SC_LinkDevice buff)
    {
        // On success the returned originId is stored in the account's macAddress and saved, then
        // the settings page shows the binding.
        if (buff.result == 0)
        {
            Main.data.account.macAddress = buff.originId;
            Main.data.account.SaveAccount();
            Main.scene.ui.PersonalInfo.uiSetting.BindWeChat();
        }
    }

    /// <summary>
    /// Appends the new icon id to a comma-separated list under the PlayerPrefs key NEW_GET_ICON,
    /// e.g. "3" becomes "3,7" when 7 is added; an empty value starts the list with the bare id.
    /// </summary>
    public void RTiconChanged(SC_NotifyIconChanged buff)
    {
        string iconStr = PlayerPrefs.GetString("NEW_GET_ICON", string.Empty);
        if (!string.IsNullOrEmpty(iconStr))
        {
            iconStr = string.Format("{0},{1}", iconStr, buff.add);
            PlayerPrefs.SetString("NEW_GET_ICON", iconStr);
        }
        else
        {
            PlayerPrefs.SetString("NEW_GET_ICON", buff.add.ToString());
        }
        
        Main.data.character.SetIconList(buff.iconList);
    }

    public void GetNoticeInfo()
    {
        CS_BillBoard message = new CS_BillBoard();
        // The current language type is sent as the notice type.
        message.type = (int)MonoTool.languageType;
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    public void RTNotice(SC_BillBoard buff)
    {
        int _currentVer = -1;
        // The notice count is stored before the version check.
        PlayerPrefs.SetInt("NOTICE_COUNT", buff.listinfo.Length);
        // Only types 0 and 1 read a stored version; any other type compares against -1.
        if (buff.type == 0)
        {
            _currentVer = PlayerPrefs.GetInt("NOTICE_CHINESE_VER", -1);
        }
        else if (buff.type == 1)
        {
            _currentVer = PlayerPrefs.GetInt("NOTICE_CHINESE_TRADITIONAL_VER", -1);
        }
        // A version different from the stored one starts the image download; otherwise the count
        // is set and CountCmd is called.
        if (buff.version != _currentVer)
        {
            Main.scene.loading.DownLoadNoticeImage(buff.listinfo, buff.version);
        }
        else
        {
            Main.data.character.noticeImgCount = buff.listinfo.Length;
            Main.scene.loading.CountCmd();
        }
    }

    /// <summary>
    /// The default type 0 sends a plain sign request.
    /// </summary>
    public void PlayerSign(int signType = 0)
    {
        CS_Sign message = new CS_Sign();
        message.type = (sbyte)signType;
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    public void RtSignInfo(SC_Sign buff)
    {
        // CountCmd runs whenever a loading scene exists, before the type is checked; only type 0
        // saves sign data.
        if (Main.scene.loading != null)
        {
            Main.scene.loading.CountCmd();
        }
        if (buff.type == 0)
        {
            Main.data.sign.SaveSignData(buff.month, buff.days, buff.signType);
        }
        else if (buff.type == 1)
        {

        }
    }

    /// <summary>
    /// The type is narrowed to sbyte before sending.
    /// </summary>
    public void VipGold(int type = 0)
    {
        CS_VIPGold message = new CS_VIPGold();
        message.type = (sbyte)type;
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    public void RtVipGold(SC_VIPGold buff)
    {
        if (Main.scene.loading != null)
        {
            Main.scene.loading.CountCmd();
        }
        // Type 0 with result -2 sets isGetDailyBonus; type 1 refreshes the top bar.
        if ((buff.type == 0) && (buff.result == -2))
        {
            Main.data.character.isGetDailyBonus = true;
        }
        if (buff.type == 1)
        {
            Main.scene.ui.UpdateTopBarUI();
        }
    }

    /// <summary>
    /// Requests the card group reward list; RtCardGroup saves it.
    /// </summary>
    public void GetCardGroupInfo()
    {
        CS_GetBuyGoldRewardList message = new CS_GetBuyGoldRewardList();
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    public void RtCardGroup(SC_GetBuyGoldRewardList buff)
    {
        // The info is always saved; the icon images are only downloaded while a loading scene
        // exists.
        Main.data.cardGroup.SaveInfo(buff.GoldRewardInfoList);
        if (Main.scene.loading != null)
        {
            Main.scene.loading.DownLoadCardGroupImage(Main.data.cardGroup.GetAllIconArray());
        }
    }

    /// <summary>
    /// Sends the type, the useReplace flag and the item id unchanged.
    /// </summary>
    public void Strenthenlevel(int type, bool useReplace, string itemId)
    {
        CS_StrengthenLevel message = new CS_StrengthenLevel();
        message.type = type;
        message.useReplace = useReplace;
        message.itemId = itemId;
        Message msg = new Message(message);
        LoginService.CurrentService().SendCmd(msg.ToBytes());
    }

    public void RtStrengthenLevel(SC_StrengthenLevel buff)
    {
        // The result is only logged; type 1 refetches the equip bag and the character detail
        // whatever the result.
        Debug.Log("升级结果：" + buff.result);
        if (buff.type == 1)
        {
            Main.cmd.equip.GetEquipBag();
            Main.cmd.character.GetCharacterData();
        }
    }
}
