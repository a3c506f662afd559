/*
 * Caches the player's mail headers in one list alongside two public counters: newMailCount, raised
 * by NewMail and GetAllAttachment and lowered by GetAward, and loadCount, the number of mails the
 * list is expected to hold. Server batches go through SaveMail, which skips ids already present,
 * while NewMail pushes a single mail to the front. Read, award and status updates find headers by
 * mailId and change them in place. IsLoadOver compares the list size with loadCount.
 */
using System.Collections.Generic;
using VALBEZA;

public class DataMail
{
	public int newMailCount = 0;
	/// <summary>
	/// Raised by NewMail, lowered by each DeleteMail(int) call, and otherwise set from outside.
	/// </summary>
	public int loadCount = 0;
	private List<MailHead> mailList = new List<MailHead> () ;
	public DataMail ()
	{
	}
	
	public void Destroy ()
	{
		mailList.Clear ();
		newMailCount = 0;
		loadCount = 0;
	}
	
	public void SaveMail(MailHead[] headArray)
	{
		for (int i=0,iMax=headArray.Length; i<iMax; ++i)
		{
			SaveMail(headArray[i]);
		}
	}
	public void SaveMail (MailHead mailHead)
	{
		// Appends only when no header shares the mailId; i reaches Count only if the loop found no
		// match.
		int i = 0;
		for(i = 0; i < mailList.Count; i++)
		{
			if(mailList[i].mailId == mailHead.mailId)
			{
				break;
			}
		}
		if(i == mailList.Count)
		{
			mailList.Add(mailHead);
		}
	}
	
	public void NewMail (MailHead mailHead)
	{
		// Index 0 holds the newest mail, ahead of the batch-loaded ones.
		mailList.Insert(0, mailHead);
		loadCount++;
		newMailCount++;
	}
	
	public void DeleteMail (int[] mailId)
	{
		for (int i=0; i<mailId.Length; ++i)
		{
			DeleteMail(mailId[i]);
		}
	}
	
	public void DeleteMail (int mailId)
	{
		// Lowered once per call, before the search, so it drops even when no header has this id.
		loadCount--;
		for (int i = 0; i < mailList.Count; ++i)
		{
			if (mailList[i].mailId == mailId)
			{
				mailList.RemoveAt (i);
				break;
			}
		}
	}
	
	//是否领取了所有物品
	public bool IsGetAllAttachment ()
	{
		for (int i=0; i<mailList.Count; ++i)
		{
			// A mail not yet in READ_GET_AWARD blocks the result only when its item counts add up
			// to nonzero; two items of count 0 still pass. An empty mail list returns true.
			if (mailList[i].status != (int)MailStatus.READ_GET_AWARD)
			{
				int itemNum = 0;
				for(int yy = 0; yy < mailList[i].itemList.Length; yy++)
				{
					itemNum = itemNum + mailList[i].itemList[yy].count;
				}

				if (itemNum != 0)
				{
				    return false;
				}
			}
		}
		
		return true;
	}
	
	//得到所有要领取附件的id
	public List<int> GetAllAttachment(){
		List<int> mailIdList = new List<int>();		
		for (int i=0; i<mailList.Count; ++i)
		{
            // Tests for a non-empty itemList rather than the summed item counts used by
            // IsGetAllAttachment.
            if (mailList[i].status != (int)MailStatus.READ_GET_AWARD && mailList[i].itemList.Length != 0)
			{
				mailIdList.Add((int)mailList[i].mailId);
				if(mailList[i].status == (int)MailStatus.UNREAD)
				{
					// Each unread mail picked here raises newMailCount; GetAward lowers it again
					// for the same unread mails.
					newMailCount++;
				}
			}
		}
		return mailIdList;
	}
	
	public bool IsMailReadAll ()
	{
		for (int i = 0; i < mailList.Count; ++i)
		{
			if (mailList[i].status == (int)MailStatus.UNREAD)
			{
				return false;
			}
		}
		return true;
    }

	public MailHead[] GetAllMail()
	{
		return mailList.ToArray();
	}
	
	public int[] GetAllMailId()
	{
		List<int> tempList = new List<int>();
		for (int i = 0, iMax = mailList.Count; i < iMax; ++i)
		{
			tempList.Add (mailList[i].mailId);
		}
		return tempList.ToArray ();
	}
	
	public bool IsLoadOver ()
	{	
		// True when the list size equals loadCount, e.g. 10 headers with loadCount 10.
		if (mailList.Count.Equals (loadCount))
		{	//已经全部加载ok
			return true;	
		}
		return false;		
	}
	
	public int GetMailLength()
	{
		return mailList.Count;
	}
	
	public void MailRead (MailHead mailHead)
	{
		for (int i = 0; i < mailList.Count; ++i)
		{
			if (mailList[i].mailId == mailHead.mailId)
			{
				// Replaces the stored header object with the one passed in; an absent id changes
				// nothing.
				mailList[i] = mailHead;
				break;
			}
		}
	}
	
	public void GetAward (int[] mailId)
	{
		for (int i = 0; i < mailId.Length; ++i)
		{
			for (int j=0; j<mailList.Count; ++j)
			{
				// Every id is checked against every header; only mails that have items and are not
				// yet in READ_GET_AWARD are touched.
				if (mailList[j].mailId == mailId[i] && mailList[j].status != (int)MailStatus.READ_GET_AWARD && mailList[j].itemList.Length > 0)
				{
					if(mailList[j].status == (int)MailStatus.UNREAD)
					{//未读
						newMailCount--;		
					}					
					// The write reaches the stored header through the indexer because MailHead is
					// a reference type.
					mailList[j].status = (sbyte)MailStatus.READ;					
				}
			}
		}
	}
    // 刷新邮件状态
    public void SetMailHeadStatus(int mailId, int status)
    {
        for (int j = 0, jMax = mailList.Count; j < jMax; ++j)
        {
            // Only the first header with this id is updated; unknown ids are ignored.
            if (mailList[j].mailId == mailId)
            {
                mailList[j].status = (sbyte)status;
                break;
            }
        }
    }
}
