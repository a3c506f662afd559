/*
 * Holds one reward mission list from the server: the mission and reward arrays, a finish
 * countdown, the mission type and refresh counters. SaveData overwrites all of it from a single
 * SC_RewardMissionList message, and the getters read it back afterwards. FinishTimeCountDown
 * lowers the remaining time by one per call.
 */
using UnityEngine;
using VALBEZA;
using ProtocolClient;

public class DataMission
{
	private int m_FinishTime;
	private int m_AllCount;
	private int m_FreshCount;
	private MissionReward[] m_MissionList;
	private RewardItem[] m_RewardList;
    private int curSelectRewardId;
    /// <summary>
    /// 任务类型
    /// </summary>
    private int missionType;


    public int CurSelectRewardId
    {
        get { return curSelectRewardId; }
        set { curSelectRewardId = value; }
    }
    /// <summary>
    /// 任务类型
    /// </summary>
    public int MissionType
    {
        get { return missionType; }
        set { missionType = value; }
    }
	public DataMission ()
	{
		
	}
	
	public void FinishTimeCountDown ()
	{
		// Stops at 0: a value of 1 becomes 0, and later calls leave it there.
		if (m_FinishTime > 0)
		{
			--m_FinishTime;
		}
	}
	
	public int GetFinishTime ()
	{
		return m_FinishTime;	
	}
	
	public int GetFreshCount ()
	{
		return m_FreshCount;	
	}
	
	public int GetAllCount ()
	{
		return m_AllCount;	
	}
	
	public bool IsFullFreshCount ()
	{
		// True only when freshCount has reached allCount exactly.
		return m_FreshCount == m_AllCount;	
	}
	
	public bool IsCanFresh ()
	{
		// m_RewardList is null until SaveData runs, so this needs SaveData first.
		return m_RewardList.Length != 0;
	}
	
	public MissionReward[] GetMissionRewardList ()
	{
		return m_MissionList;
	}
	
	public RewardItem[] GetRewardItemList ()
	{
		return m_RewardList;	
	}
	
	public void SaveData (ProtocolClient.SC_RewardMissionList data)
	{
		missionType = data.type;
		m_FinishTime = (int)data.finishTime;
		m_FreshCount = data.freshCount;
		m_AllCount = data.allCount;
		// Keeps the message's own arrays, not copies.
		m_MissionList = data.RewardMissionList;
		m_RewardList = data.RewardItemList;
	}
}
