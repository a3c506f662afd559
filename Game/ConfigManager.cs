/// <summary>
/// Owns one loader per config table and routes load calls to them by a numeric type.
/// </summary>
public class ConfigManager
{
	/// <summary>
	/// The loaders are public fields, so other code reads tables straight from them rather than
	/// through this class; for example, the goods loader's GetGoodsData and GetPointItemData are
	/// reached through the goods field.
	/// </summary>
	public ConfigSkill skill;

	public ConfigBuff buff;

	public ConfigEquip equip;

	public ConfigChapter chapter;

	public ConfigGoods goods;

	public ConfigAi ai;

	public ConfigCompose compose;

	public ConfigDialog dialog;

	public ConfigDrop drop;

	public ConfigBattleDrop battleDrop;

	public ConfigGem gem;

	public ConfigFightModel fightModel;

	public ConfigTask task;

	public ConfigSign sign;

	public ConfigPlayerModel playerModel;

	/// <summary>
	/// The goods loader calls GetColorByQuality on a color table while parsing item names, so this
	/// table has to be filled before goods items are parsed.
	/// </summary>
	public ConfigColor color;

	public ConfigGuide guide;

	public ConfigPVEPlayModel playModel;

	public ConfigChat chat;

	public ConfigShop shop;

	public ConfigGlobal global;

	public ConfigWords words;

	public ConfigEffect effect;

	public ConfigChineseWords chineseWords;

	/// <summary>
	/// The goods, guide and global loaders resolve numeric text indexes through GetInfoByIndex on a
	/// language table while parsing, so the strings they store depend on this table already being
	/// filled.
	/// </summary>
	public ConfigLanguage language;

	public ConfigInvite invite;

	public ConfigNewHandTask newHankTask;

	public ConfigTaskPool taskPool;
	
	/// <summary>
	/// Construction creates every loader at once, so a manager is ready for SetConfig as soon as it
	/// exists.
	/// </summary>
	public ConfigManager()
	{
		this.Init();
	}

	/// <summary>
	/// All loaders are created up front, so SetConfig finds no null field until Destroy runs. None
	/// of the constructors shown here read other tables, so their order does not matter.
	/// </summary>
	private void Init()
	{
		this.skill = new ConfigSkill();
		this.buff = new ConfigBuff();
		this.equip = new ConfigEquip();
		this.chapter = new ConfigChapter();
		this.goods = new ConfigGoods();
		this.ai = new ConfigAi();
		this.compose = new ConfigCompose();
		this.dialog = new ConfigDialog();
		this.drop = new ConfigDrop();
		this.battleDrop = new ConfigBattleDrop();
		this.gem = new ConfigGem();
		this.fightModel = new ConfigFightModel();
		this.task = new ConfigTask();
		this.sign = new ConfigSign();
		this.playerModel = new ConfigPlayerModel();
		this.color = new ConfigColor();
		this.guide = new ConfigGuide();
		this.playModel = new ConfigPVEPlayModel();
		this.chat = new ConfigChat();
		this.shop = new ConfigShop();
		this.global = new ConfigGlobal();
		this.words = new ConfigWords();
		this.effect = new ConfigEffect();
		this.chineseWords = new ConfigChineseWords();
		this.language = new ConfigLanguage();
		this.invite = new ConfigInvite();
		this.newHankTask = new ConfigNewHandTask();
		this.taskPool = new ConfigTaskPool();
	}

	/// <summary>
	/// Calls each loader's Destroy and then drops the reference. After this, SetConfig on any type
	/// throws NullReferenceException. newHankTask and taskPool are only dropped, without a Destroy
	/// call.
	/// </summary>
	public void Destroy()
	{
		// Each field is checked twice: first to call its Destroy, then to clear it. The loaders'
		// Destroy methods shown here (global, goods, guide) are empty, so for them clearing the
		// reference is what releases their tables. A second call to this method finds every field
		// null and does nothing.
		if (this.skill != null)
		{
			this.skill.Destroy();
		}
		if (this.skill != null)
		{
			this.skill = null;
		}
		if (this.buff != null)
		{
			this.buff.Destroy();
		}
		if (this.buff != null)
		{
			this.buff = null;
		}
		if (this.equip != null)
		{
			this.equip.Destroy();
		}
		if (this.equip != null)
		{
			this.equip = null;
		}
		if (this.chapter != null)
		{
			this.chapter.Destroy();
		}
		if (this.chapter != null)
		{
			this.chapter = null;
		}
		if (this.goods != null)
		{
			this.goods.Destroy();
		}
		if (this.goods != null)
		{
			this.goods = null;
		}
		if (this.ai != null)
		{
			this.ai.Destroy();
		}
		if (this.ai != null)
		{
			this.ai = null;
		}
		if (this.compose != null)
		{
			this.compose.Destroy();
		}
		if (this.compose != null)
		{
			this.compose = null;
		}
		if (this.dialog != null)
		{
			this.dialog.Destroy();
		}
		if (this.dialog != null)
		{
			this.dialog = null;
		}
		if (this.drop != null)
		{
			this.drop.Destroy();
		}
		if (this.drop != null)
		{
			this.drop = null;
		}
		if (this.battleDrop != null)
		{
			this.battleDrop.Destroy();
		}
		if (this.battleDrop != null)
		{
			this.battleDrop = null;
		}
		if (this.gem != null)
		{
			this.gem.Destroy();
		}
		if (this.gem != null)
		{
			this.gem = null;
		}
		if (this.fightModel != null)
		{
			this.fightModel.Destroy();
		}
		if (this.fightModel != null)
		{
			this.fightModel = null;
		}
		if (this.task != null)
		{
			this.task.Destroy();
		}
		if (this.task != null)
		{
			this.task = null;
		}
		if (this.sign != null)
		{
			this.sign.Destroy();
		}
		if (this.sign != null)
		{
			this.sign = null;
		}
		if (this.playerModel != null)
		{
			this.playerModel.Destroy();
		}
		if (this.playerModel != null)
		{
			this.playerModel = null;
		}
		if (this.color != null)
		{
			this.color.Destroy();
		}
		if (this.color != null)
		{
			this.color = null;
		}
		if (this.guide != null)
		{
			this.guide.Destroy();
		}
		if (this.guide != null)
		{
			this.guide = null;
		}
		if (this.playModel != null)
		{
			this.playModel.Destroy();
		}
		if (this.playModel != null)
		{
			this.playModel = null;
		}
		if (this.chat != null)
		{
			this.chat.Destroy();
		}
		if (this.chat != null)
		{
			this.chat = null;
		}
		// global is torn down before shop, which is not the order Init creates them in. The shown
		// Destroy bodies do not touch other tables, so this order has no effect.
		if (this.global != null)
		{
			this.global.Destroy();
		}
		if (this.global != null)
		{
			this.global = null;
		}
		if (this.shop != null)
		{
			this.shop.Destroy();
		}
		if (this.shop != null)
		{
			this.shop = null;
		}
		if (this.words != null)
		{
			this.words.Destroy();
		}
		if (this.words != null)
		{
			this.words = null;
		}
		if (this.effect != null)
		{
			this.effect.Destroy();
		}
		if (this.effect != null)
		{
			this.effect = null;
		}
		if (this.chineseWords != null)
		{
			this.chineseWords.Destroy();
		}
		if (this.chineseWords != null)
		{
			this.chineseWords = null;
		}
		if (this.language != null)
		{
			this.language.Destroy();
		}
		if (this.language != null)
		{
			this.language = null;
		}
		if (this.invite != null)
		{
			this.invite.Destroy();
		}
		if (this.invite != null)
		{
			this.invite = null;
		}
		// Assigning null needs no guard, which is why these two lines have no check.
		this.newHankTask = null;
		this.taskPool = null;
	}

	/// <summary>
	/// Maps type numbers to loaders: 4 goods, 17 guide, 21 global, 25 language, 26 invite, among
	/// others. Type 11 and anything outside 1–28 are ignored silently. Language (25) must be loaded
	/// before goods, guide, global and invite, and color before goods, because those loaders
	/// resolve text while parsing.
	/// </summary>
	public void SetConfig(int _configType, string _fun, params object[] _data)
	{
		// Each branch passes _fun and _data on unchanged, and the loader finds _fun by reflection.
		// For example, SetConfig(21, "SaveGlobelData", doc) packs doc into a one-element array
		// through params, which matches SaveGlobelData's single XmlDocument parameter.
		if (_configType == 1)
		{
			this.skill.SetConfig(_fun, _data);
		}
		else if (_configType == 2)
		{
			this.buff.SetConfig(_fun, _data);
		}
		else if (_configType == 3)
		{
			this.equip.SetConfig(_fun, _data);
		}
		else if (_configType == 4)
		{
			// Goods exposes two loaders. SetGoodsData tolerates a null document, but SetUpgrade
			// dereferences it, so SetConfig(4, "SetUpgrade", null) fails inside Invoke.
			this.goods.SetConfig(_fun, _data);
		}
		else if (_configType == 5)
		{
			this.chapter.SetConfig(_fun, _data);
		}
		else if (_configType == 6)
		{
			this.ai.SetConfig(_fun, _data);
		}
		else if (_configType == 7)
		{
			this.compose.SetConfig(_fun, _data);
		}
		else if (_configType == 8)
		{
			this.dialog.SetConfig(_fun, _data);
		}
		else if (_configType == 9)
		{
			this.drop.SetConfig(_fun, _data);
		}
		else if (_configType == 10)
		{
			this.battleDrop.SetConfig(_fun, _data);
		}
		else if (_configType == 12)
		{
			this.gem.SetConfig(_fun, _data);
		}
		else if (_configType == 13)
		{
			this.fightModel.SetConfig(_fun, _data);
		}
		else if (_configType == 14)
		{
			this.task.SetConfig(_fun, _data);
		}
		else if (_configType == 15)
		{
			this.sign.SetConfig(_fun, _data);
		}
		else if (_configType == 16)
		{
			this.playerModel.SetConfig(_fun, _data);
		}
		else if (_configType == 17)
		{
			// SetGuideData never clears its dictionary, so loading guides twice keeps IDs from the
			// first document unless the second one overwrites them.
			this.guide.SetConfig(_fun, _data);
		}
		else if (_configType == 18)
		{
			this.playModel.SetConfig(_fun, _data);
		}
		else if (_configType == 19)
		{
			this.chat.SetConfig(_fun, _data);
		}
		else if (_configType == 20)
		{
			this.shop.SetConfig(_fun, _data);
		}
		else if (_configType == 21)
		{
			// SaveGlobelData resolves ruleDes text while parsing, so routing to type 21 before
			// type 25 has been loaded gives descriptions from an empty language table.
			this.global.SetConfig(_fun, _data);
		}
		else if (_configType == 22)
		{
			this.words.SetConfig(_fun, _data);
		}
		else if (_configType == 23)
		{
			this.effect.SetConfig(_fun, _data);
		}
		else if (_configType == 24)
		{
			this.chineseWords.SetConfig(_fun, _data);
		}
		else if (_configType == 25)
		{
			// Language is type 25, but the type number sets no load order. Callers have to send
			// this table before the text-dependent types, whatever number those types have.
			this.language.SetConfig(_fun, _data);
		}
		else if (_configType == 26)
		{
			this.invite.SetConfig(_fun, _data);
		}
		else if (_configType == 27)
		{
			// Type 27 goes to taskPool and 28 to newHankTask, the reverse of their field order.
			// Only the number matters here, because each value matches exactly one branch.
			this.taskPool.SetConfig(_fun, _data);
		}
        else if (_configType == 28)
        {
            this.newHankTask.SetConfig(_fun, _data);
        }
    }
}
