/// <summary>
/// Holds the player's data objects (Main.data).
/// </summary>
public class DataManager
{
	public DataAccount account;
	public DataBag bag;
	public DataBlackMarket blackMarket;
	public DataCardGroup cardGroup;
	public DataChapter chapter;
	public DataCharacter character;
	public DataEquipBag equipData;
	public DataFriends friends;
	public DataGuide guide;
	public DataMail mail;
	public DataMission mission;
	public DataNewHandSign newHandSign;
	public DataSign sign;
	public DataSkill skillData;
	/// <summary>
	/// SetBattleData, MatchStart and PvpStart overwrite this one instance for each fight instead of
	/// creating a new one.
	/// </summary>
	public DataReadyFight readyFight;
	/// <summary>
	/// Start-up replies counted by SceneLoading.CountCmd.
	/// </summary>
	public int cmdCount = 0;

	/// <summary>
	/// Every data object is created here, so each Main.data field is non-null from construction.
	/// Replies fill some of them later, for example CmdBag.RtGetBagList through bag.SaveBagData.
	/// </summary>
	public DataManager()
	{
		account = new DataAccount();
		bag = new DataBag();
		blackMarket = new DataBlackMarket();
		cardGroup = new DataCardGroup();
		chapter = new DataChapter();
		character = new DataCharacter();
		equipData = new DataEquipBag();
		friends = new DataFriends();
		guide = new DataGuide();
		mail = new DataMail();
		mission = new DataMission();
		newHandSign = new DataNewHandSign();
		sign = new DataSign();
		skillData = new DataSkill();
		readyFight = new DataReadyFight();
	}
}
