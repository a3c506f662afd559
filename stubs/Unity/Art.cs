// Stand-in for the scene and prefab art: the objects the art puts in a component's array fields and under a few objects, by name.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A placeholder's array field is filled with one placeholder per name listed here for its component and
	/// field (the names the code's click switches and indexes expect), or with one named after the field;
	/// a single field listed here is filled with the object at that path (where the code reads its parent).
	/// </summary>
	internal static class Art
	{
		internal static readonly Dictionary<string, string[]> Fields = new Dictionary<string, string[]>
		{
			{ "UiMail.labNotReadCount", new[] { "SprNotRead/labNotReadCount" } },
			{ "UiMail.mailItem", new[] { "sv/mailItem" } },
			{ "UiAlterName.LabNeedGoldCount", new[] { "BtnAlterConfirm/LabNeedGoldCount" } },
			{ "UiAlterName.LabErrorStr", new[] { "SprError/LabErrorStr" } },
			{ "UiTopBar.objClick", new[] { "BtnCharge", "BtnEquipSegment", "BtnSkillSegment", "CloseBg", "BtnPlayer", "BtnVip", "BtnStar" } },
			{ "UiPersonalInfo.togListeners", new[] { "tabInfo", "tabMail", "tabSetting" } },
			{ "UiPersonalInfo.toggleContents", new[] { "objInfo", "uiMail", "uiSetting" } },
			{ "UiMail.clickListeners", new[] { "btnDelAll", "btnGetAll", "btnDel", "btnBack", "btnGetAttachment" } },
			{ "MailItem.listeners", new[] { "SprIsRead", "SprFlag" } },
			{ "UiSetting.objClick", new[] { "Music", "SoundEffect", "Expiry", "btnClose", "btnGet", "FontStyle", "BindWeChat", "BindFacebook", "BtnNotice" } },
			{ "UiAlterName.clickListeners", new[] { "BtnClose", "BtnAlterConfirm", "BtnCancel", "BtnConfirm" } },
			{ "UiPlayerInfo.icoSkillArray", new[] { "IcoSkill1", "IcoSkill2", "IcoSkill3", "IcoSkill4" } },
			{ "UiPlayerInfo.icoEquipArray", new[] { "IcoEquip1", "IcoEquip2", "IcoEquip3", "IcoEquip4" } },
			{ "UiPagePvp.objClick", new[] { "btn_pvp", "btn_pvp_quit", "btn_history", "BtnPlayerRank", "BtnSignIn", "BtnBindWeChat", "BtnOfferReward", "BtnNewHandTask" } },
			{ "UiReName.clickListeners", new[] { "BtnConfirm", "BtnRandomName" } },
		};

		/// <summary>The children (paths) the art gives a placeholder of that name, in order, for code that looks them up by name or index.</summary>
		internal static readonly Dictionary<string, string[]> Children = new Dictionary<string, string[]>
		{
			{ "ObjMailAttachment", new[] { "SprItemIcon", "LabCount", "SprSoulFrame/SprSoul" } },
		};
	}
}
