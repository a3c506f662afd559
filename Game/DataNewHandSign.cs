/*
 * Stores the new-player sign-in mission array from SC_FreshPersonMissionList together with a
 * finished flag, and answers lookups over that array by day index or sign state. SaveData must run
 * first, because every query walks the array. NewPlayerHandSign then marks days as signed on the
 * stored entries.
 */
using UnityEngine;
using VALBEZA;
using ProtocolClient;

public class DataNewHandSign
{
	private FreshMissionReward[] missionRewardArray;
	public FreshMissionReward[] MissionRewardArray{
		get{
			return missionRewardArray;
		}
		// Only SaveData assigns the array, through this private setter.
		private set{
			missionRewardArray = value;
		}
	}
	
	private bool m_IsFinishMission;
	
	public DataNewHandSign ()
	{
		
	}

	public void SaveData (SC_FreshPersonMissionList buff)
	{
		MissionRewardArray = buff.FreshPersonMissionLists;
		// A result of -1 or a type of 1 marks the whole mission finished and skips the rest.
		if (buff.result == -1 || buff.type == 1)
		{	//完成任务
			m_IsFinishMission = true;
			return;
		}

		int i=0;
		for (int iMax = MissionRewardArray.Length; i<iMax; ++i)
		{
			if (MissionRewardArray[i].signtype != 2 || MissionRewardArray[i].type != 2)
			{
				break;
			}
		}
        
            // Any other message leaves the flag false.
            m_IsFinishMission = false;
	}
	
	public FreshMissionReward GetMissionReward (int dayIndex)
	{
		// First entry with this index, or null; GetDataByDayIndex does the same search.
		for (int i=0; i<MissionRewardArray.Length; ++i)
		{
			if (MissionRewardArray[i].index == dayIndex)
			{
				return MissionRewardArray[i];	
			}
		}
		
		return null;
	}
	
	public bool IsOverMissionReward ()
	{
		return m_IsFinishMission;
	}
	public FreshMissionReward GetNotFinishMission()
	{
		for (int i= 0, iMax = MissionRewardArray.Length; i < iMax; ++i)
		{
			// First entry with signtype 1 or a type other than 2; null when every entry has a
			// signtype other than 1 and type 2.
			if((MissionRewardArray[i].signtype == 1 || MissionRewardArray[i].type != 2))
			{
				return MissionRewardArray[i];
			}
		}
		return null;
	}
	
	public bool IsSign()
	{
		for(int i = 0, iMax = missionRewardArray.Length; i < iMax; ++i )
		{
			// True if any entry has signtype 1; an empty array gives false.
			if(missionRewardArray[i].signtype == 1)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
    /// 新手签到
    /// </summary>
    /// <param name="dayIndex">需要签到的那一天</param>
    public void NewPlayerHandSign(int dayIndex)
    {
        for (int i = 0, iMax = MissionRewardArray.Length; i < iMax; ++i)
        {
            // No break, so every entry with this index is set to ALREADY; the change lands on the
            // stored objects because FreshMissionReward is a reference type.
            if (MissionRewardArray[i].index == dayIndex)
            {
                MissionRewardArray[i].signtype = (int)HandSignStatus.ALREADY;
            }
        }
    }
    
    /// <summary>
    /// 通过当天服务器索引获取数据
    /// </summary>
    /// <param name="dayIndex"></param>
    /// <returns></returns>
    public FreshMissionReward GetDataByDayIndex(int dayIndex)
    {
        for (int i = 0, iMax = MissionRewardArray.Length; i < iMax; ++i)
        {
            if (MissionRewardArray[i].index == dayIndex)
            {
                return MissionRewardArray[i];
            }
        }
        return null;
    }
	
}
