/*
 * Holds game-wide tuning values read from an XML config made of "item" elements. Callers pass a
 * method name and arguments to SetConfig, which finds that public method on the runtime type by
 * reflection and invokes it; this is how SaveGlobelData is reached. SaveGlobelData fills public
 * fields and two nested structs that other code reads directly. Numbers are read with int.Parse
 * and float.Parse, so a missing or non-numeric attribute throws and leaves the fields partly
 * updated.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;

public class ConfigGlobal
{
	public int firstChargeGetItem;
	public float fightSkillTipTime = 0f;
	public int reviveHp = 0;
	public int powerGold = 0;
	public int firstBattleID = 0;
	public List<int> reviveGoldList = new List<int>();
	public List<float> hpStarList = new List<float>();
	public List<int> minusHpList = new List<int>();
	/// <summary>
	/// Null until SaveGlobelData runs; after that it holds one resolved string per ruleDes index.
	/// </summary>
	public List<string> ruleDesList = null;
	public int skillCarryTipBattleID = 0;
	public int unlockNeedNum = 0;
	public bool isUnLockSpecialLottery = false;
	public bool isTimeUnlockLottery = false;
	public ConfigGlobal.UnLockPvpInfo unLockPvpInfo;
	public int unLookMax = 0;
	public int totalRankMax = 0;
	public int showTaskWithBattleId = 0;
	/// <summary>
	/// Null until SaveGlobelData runs, like ruleDesList.
	/// </summary>
	public List<int> noTipsLevel = null;
	public int GetSkillBattleID = 0;
	public ConfigGlobal.AlterNameInfo alterNameInfo;
	public int bindReward = 0;
	public int bindRewardType = 0;

	public ConfigGlobal()
	{
		this.Init();
	}

	private void Init()
	{
	}

	public void Destroy()
	{
	}

	public void SetConfig(string _fun, object[] _data)
	{
		// GetMethod finds only public methods, and an unknown name does nothing. The _data array
		// must match the target's parameters, or Invoke throws.
		MethodInfo method = base.GetType().GetMethod(_fun);
		if (method != null)
		{
			method.Invoke(this, _data);
		}
	}

	/// <summary>
	/// Every "item" element overwrites the scalar fields, so the last element wins. ruleDesList,
	/// noTipsLevel and hpStarList are rebuilt on each call. The language table must already be
	/// loaded, because ruleDes indexes are resolved through it here.
	/// </summary>
	public void SaveGlobelData(XmlDocument _xmlDoc)
	{
		this.hpStarList.Clear();
		this.ruleDesList = new List<string>();
		this.noTipsLevel = new List<int>();
		if (_xmlDoc != null)
		{
			XmlNodeList xmlNodeList = _xmlDoc.GetElementsByTagName("item");
			foreach (XmlElement xmlElement in xmlNodeList)
			{
				string text = string.Empty;
				// Floats are parsed with the invariant culture, so "0.5" reads the same on any
				// device locale. The int.Parse calls use the current culture.
				this.fightSkillTipTime = float.Parse(xmlElement.GetAttribute("skillDelay"), CultureInfo.InvariantCulture);
				this.firstBattleID = int.Parse(xmlElement.GetAttribute("firstLevel"));
				this.reviveHp = int.Parse(xmlElement.GetAttribute("reliveHP"));
				this.powerGold = int.Parse(xmlElement.GetAttribute("energyMaxCost"));
				// Two entries are added per item: one-star first, then two-star. The list is
				// cleared only once per call, so three items give six entries.
				this.hpStarList.Add(float.Parse(xmlElement.GetAttribute("oneStarAllow"), CultureInfo.InvariantCulture));
				this.hpStarList.Add(float.Parse(xmlElement.GetAttribute("twoStarsAllow"), CultureInfo.InvariantCulture));
				this.skillCarryTipBattleID = int.Parse(xmlElement.GetAttribute("skillLostTips"));
				text = xmlElement.GetAttribute("reliveCost");
				// Each item replaces this list rather than adding to it, so only the last item's
				// comma-separated costs remain.
				this.reviveGoldList = Main.monoTool.CutStringToInt(text, ',');
				text = xmlElement.GetAttribute("hurt1");
				this.minusHpList = Main.monoTool.CutStringToInt(text, ',');
				// Built as a local copy and assigned whole, because the field is a struct.
				ConfigGlobal.UnLockPvpInfo unLockPvpInfo = default(ConfigGlobal.UnLockPvpInfo);
				unLockPvpInfo.unLockId = int.Parse(xmlElement.GetAttribute("pvpUnlock"));
				unLockPvpInfo.unLockKeyId = int.Parse(xmlElement.GetAttribute("keyID"));
				unLockPvpInfo.freeBoxOpenId = int.Parse(xmlElement.GetAttribute("freeBoxOpen"));
				this.unLockPvpInfo = unLockPvpInfo;
				this.unlockNeedNum = int.Parse(xmlElement.GetAttribute("unlockNeedNum"));
				this.unLookMax = int.Parse(xmlElement.GetAttribute("unLookMax"));
				this.firstChargeGetItem = int.Parse(xmlElement.GetAttribute("firstRewardItem"));
				this.totalRankMax = int.Parse(xmlElement.GetAttribute("totalMax"));
				// Each comma-separated piece is a language index. For example, "3,7" adds two
				// strings, and an index of 0 adds an empty string. A blank piece makes int.Parse
				// throw.
				string[] ruleDesIds = xmlElement.GetAttribute("ruleDes").Split(new char[]
				{
					','
				});
				for (int i = 0; i < ruleDesIds.Length; i++)
				{
					this.ruleDesList.Add(Main.config.language.GetInfoByIndex(int.Parse(ruleDesIds[i])));
				}
				this.showTaskWithBattleId = int.Parse(xmlElement.GetAttribute("showTaskWithBattleId"));
				string[] noTipsLevelIds = xmlElement.GetAttribute("noTipsLevel").Split(new char[]
				{
					','
				});
				for (int j = 0; j < noTipsLevelIds.Length; j++)
				{
					this.noTipsLevel.Add(int.Parse(noTipsLevelIds[j]));
				}
				this.GetSkillBattleID = int.Parse(xmlElement.GetAttribute("showStage"));
				// Resetting to default also sets alterNameCount to 0 on every load, since it is
				// not read from the XML.
				this.alterNameInfo = default(ConfigGlobal.AlterNameInfo);
				this.alterNameInfo.nameChangPriFst = int.Parse(xmlElement.GetAttribute("nameChangPriFst"));
				this.alterNameInfo.nameChangPriNor = int.Parse(xmlElement.GetAttribute("nameChangPriNor"));
				this.bindReward = int.Parse(xmlElement.GetAttribute("rewardNum"));
				this.bindRewardType = int.Parse(xmlElement.GetAttribute("linkReward"));
			}
		}
	}

	/// <summary>
	/// Name-change prices from nameChangPriFst and nameChangPriNor. alterNameCount is only zeroed
	/// here.
	/// </summary>
	public struct AlterNameInfo
	{
		public int nameChangPriFst;

		public int nameChangPriNor;

		public int alterNameCount;
	}

	/// <summary>
	/// Filled from the pvpUnlock, freeBoxOpen and keyID attributes.
	/// </summary>
	public struct UnLockPvpInfo
	{
		public int unLockId;

		public int freeBoxOpenId;

		public int unLockKeyId;
	}
}
