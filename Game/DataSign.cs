using UnityEngine;

/// <summary>
/// Monthly sign-in: the month, the number of days signed and whether today is signed.
/// </summary>
public class DataSign
{
	private int signMonth;
	private int signDay;
	private bool isSignToday;
	
	public DataSign ()
	{
			
	}
	
	public void SaveSignData (int month, int day, int signType)
	{
		signMonth = month;
		signDay = day;
		// isSignToday is set from signType each time: true only when signType is 1.
		isSignToday = (signType == 1);
	}

	public int GetCurSignMonth ()
	{
		return signMonth;
	}
	
	public int GetCurSignCount ()
	{
		return signDay;
	}
	
	public void AddSignCount ()
	{
		++signDay;	
	}
	
	public bool IsTodaySign ()
	{
		return isSignToday;	
	}
	
	public void Destroy ()
	{
		
	}
}
