/*
 * Tracks PVE stage progress. It holds the current stage and the highest stage reached, per-stage
 * records from the server and from finished fights, and star rewards sorted by index.
 * SaveBattleData refills battleDataList each time, while allBattleList keeps entries across calls.
 * Star reward queries need SaveStarReward first; before it, starRewards is null and
 * IsStarRewardLoadFirst returns true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VALBEZA;

/*
	创建时间：	2015/1/28 10:52:8
	功能描述：	关卡数据
*/

public class DataChapter
{
	private int currentStageId = 0;				//当前的关卡ID
    /// <summary>
    /// Highest currentStageId ever saved; it never goes down.
    /// </summary>
    private int notPassStageId;
	public bool isShowPVPStartInfo = true;	//是否显示人物pvp信息界面--true显示 false不显示 默认true
	private Hashtable battleDataList = new Hashtable();	
	private Hashtable allBattleList = new Hashtable();	//所有一级关卡信息
	private RewardStar[] starRewards;
	private int lastStageStarCount; //玩家刚结束的战斗之后的星级总数
	public bool isFromPve;
	public DataChapter()
	{
		Init();
	}
	private void Init()
	{
	}
	public void Destroy()
	{

	}
	public static bool IsChapterId(int id)
	{
		// Both bounds are exclusive, so 2101001 up to 2999999 count as chapter ids.
		if(id > 2101000 && id < 3000000)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 获取章节序号
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static int GetChapterCount(int id)
	{
        // For example, 2101003 gives 3.
        return id - 2101000;
	}
	/// <summary>
	/// 保存最新的战斗ID
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SavecurrentStageId(int id = -1, bool isLose=false)
	{
        // A win with a positive id moves to that stage's next stage. A win with 0 moves to the
        // configured first battle. A win with the default -1 moves to the next stage after the
        // current one. A loss with a positive id stays on that id. Any other combination leaves
        // currentStageId unchanged.
        if (id > 0 && !isLose)
        {
            currentStageId = Main.config.chapter.GetBattleData(id).next;
        }
        else if (id == 0 && !isLose)
        {
            currentStageId = Main.config.global.firstBattleID;
        }
        else if (id == -1 && !isLose)
        {
            currentStageId = Main.config.chapter.GetBattleData(currentStageId).next;
        }
        else if (id > 0 && isLose)
        {
            currentStageId = id;
        }

        // If current becomes 30 after notPassStageId was 40, notPassStageId stays 40.
        if (currentStageId > notPassStageId)
        {
            notPassStageId = currentStageId;
        }
	}

	/// <summary>
	/// 获取当前战斗ID
	/// </summary>
	/// <returns>The current local data identifier.</returns>
	public int GetcurrentStageId()
	{
		return currentStageId;
	}

    public int GetNotPassStageId()
    {
        return notPassStageId;
    }

	/// <summary>
	/// 保存服务器下发的关卡信息
	/// </summary>
	/// <param name="_data">Data.</param>
	public void SaveBattleData(Stage[] _data)
	{
		// Only battleDataList is cleared, so stages from earlier loads remain in allBattleList.
		battleDataList.Clear();
		if(_data != null)
		{
			for(int i=0; i<_data.Length; i++)
			{
				DefChapter.BattleData _bdata = new DefChapter.BattleData();
				_bdata.ID = _data[i].stageId;
				_bdata.remainFightCount = _data[i].remainTimes;
				_bdata.isOpen = _data[i].open;
				_bdata.isFinish = _data[i].finished;
				_bdata.star = _data[i].star;
				battleDataList[_bdata.ID] = _bdata;
				if(allBattleList.ContainsKey(_bdata.ID))
				{
					allBattleList.Remove(_bdata.ID);
				}
				allBattleList[_bdata.ID] = _bdata;
			}
		}
	}
	/// <summary>
	/// 保存打完战斗信息
	/// </summary>
	/// <param name="_data">Data.</param>
	public void SaveBattleData(int _data, int _star)
	{
		// Overwrites only when the stage is new or the new star count is at least the stored one.
		// A stored 2 with a new 1 keeps 2; a new 3 replaces it.
		if(!battleDataList.ContainsKey(_data) || ((DefChapter.BattleData)battleDataList[_data]).star<=_star)
		{
			DefChapter.BattleData _bdata = new DefChapter.BattleData();
			_bdata.ID = _data;
			// Keeps the remaining fight count already held; for an unknown stage, the empty record
			// gives its default.
			_bdata.remainFightCount = GetBattleData(_data).remainFightCount;
			_bdata.isOpen = true;
			_bdata.isFinish = true;
			_bdata.star = _star;
			battleDataList[_bdata.ID] = _bdata;
			allBattleList[_bdata.ID] = _bdata;
		}
	}
	/// <summary>
	/// 获取关卡信息
	/// </summary>
	/// <returns>The battle data.</returns>
	public DefChapter.BattleData GetBattleData(int _battleID)
	{
		// A missing stage returns an empty record rather than null.
		DefChapter.BattleData _bdata = new DefChapter.BattleData();
		if(battleDataList.ContainsKey(_battleID))
		{
			return (DefChapter.BattleData)battleDataList[_battleID];
		}
		return _bdata;
	}
	/// <summary>
	/// 获取当前关卡章节Id
	/// </summary>
	/// <returns>The now chapter identifier.</returns>
	public int GetNowChapterId()
	{
		// Returns the chapter of the stage configured after the current one, not of the current
		// one itself.
		DefChapter.BattleData battleData = Main.config.chapter.GetBattleData(currentStageId);
        int battleId = battleData.next;
		return Main.config.chapter.GetBattleData(battleId).chapterID;
	}

	/// <summary>
	/// 关卡信息是否包含关卡id
	/// </summary>
	/// <returns><c>true</c>, if data container identifier was battled, <c>false</c> otherwise.</returns>
	/// <param name="_battleID">关卡ID</param>
	public bool BattleDataContainId(int _battleID)
	{
		if(battleDataList.Contains(_battleID))
		{
			// Returns the stage's open flag, so a stage that is present but closed gives false.
			return ((DefChapter.BattleData)battleDataList[_battleID]).isOpen;
		}
		return false;
	}
	/// <summary>
	/// 所有PVE是否包含关卡id
	/// </summary>
	/// <returns><c>true</c>, if data container identifier was battled, <c>false</c> otherwise.</returns>
	/// <param name="_battleID">关卡ID</param>
	public bool AllBattleContainId(int _battleID)
	{
		if(allBattleList.Contains(_battleID))
		{
			return ((DefChapter.BattleData)allBattleList[_battleID]).isOpen;
		}
		return false;
	}

	/// <summary>
	/// Sums stars over battleDataList only, so stages held only in allBattleList are not counted.
	/// </summary>
	public int GetBattleStarCount()
	{
		int starCount=0;
		if(battleDataList!=null)
		{
			foreach(DefChapter.BattleData data in battleDataList.Values)
			{
				starCount+=data.star;
			}
		}
		return starCount;
	}
	
	public void SetLastStageStarCount(int count)
	{
		// Also raises isFromPve; nothing in this class clears it.
		isFromPve=true;
		lastStageStarCount=count;
	}

	public int GetLastStageStarCount()
	{
		return lastStageStarCount;
	}

	/**从服务器获取到奖励索引后调用此接口*/
	public void SaveStarReward(RewardStar[] starRewardArray)
	{
		List<RewardStar> arr = new List<RewardStar>(starRewardArray);
		/**根据索引快排*/
		arr.Sort(delegate(RewardStar x, RewardStar y) {
			// Sorted ascending by index, which the later scans rely on for order.
			return x.index.CompareTo(y.index);
		});
		starRewards = arr.ToArray();
	}

	public bool IsStarRewardLoadFirst()
	{
		if (starRewards == null)
		{
			return true;
		}
		return false;
	}
	/**领取奖励成功后  调用此接口一个***/
	public void GetRewardSuccess(int rewardId)
	{
		for (int i = 0; i < starRewards.Length; i++)
		{
			if (starRewards[i].index == rewardId)
			{
				// A getreward of 0 means unclaimed; -1 marks it claimed.
				starRewards[i].getreward = -1;
				break;
			}
		}
	}
	/**获取下一个未领取的奖励*/
	public RewardStar GetNextRewardInfo(int starCount)
	{
		if (starRewards != null)
		{
			for (int i = 0; i < starRewards.Length; i++)
			{
				if (starRewards[i].getreward == 0)
				{
					return starRewards[i];
				}
			}
		}
		return null;
	}

	public List<RewardStar> GetShowStarRewardItems(int starCount, int getCount = 3)
	{
		List<RewardStar> rs = new List<RewardStar> ();
		// Takes up to getCount unclaimed rewards in index order.
		for (int i = 0; i < starRewards.Length; i++)
		{
			if (starRewards[i].getreward == 0 && rs.Count < getCount)
			{
				rs.Add(starRewards[i]);
			}
		}
		if (rs.Count < getCount)
		{
			// If fewer than getCount are unclaimed, it shows the last getCount rewards in reverse
			// index order instead. With indexes 1 to 5 and only 5 unclaimed, it returns 5, 4, 3.
			rs.Clear();
			for (int i = starRewards.Length - 1; i >= 0; i--)
			{
				if (rs.Count < getCount)
				{
					rs.Add(starRewards[i]);
				}
			}
		}
		return rs;
	}

	/// <summary>
	/// 根据id，获取奖励内容
	/// </summary>
	/// <param name="rewardId"></param>
	/// <returns></returns>
	public RewardStar GetStarRewardItem(int rewardId)
	{
		for(int i = 0; i < starRewards.Length; i++)
		{
			if(starRewards[i].index == rewardId)
			{
				return starRewards[i];
			}
		}
		return null;
	}
	/// <summary>
	/// 押镖是否已开放
	/// </summary>
	/// <returns>true表示已达到押镖开放关卡</returns>
	public bool IsSkillCarryUnlock(int battleId)
	{
		//获取押镖的开放关卡
		if (battleId >= Main.config.global.skillCarryTipBattleID)
		{
			return true;
		}
		return false;
	}
}
