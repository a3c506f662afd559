/*
 * Restores the saved account, password and machine code from PlayerPrefs when constructed. If no
 * machine code was saved, it makes a new one. SaveAccount writes all three back, together with a
 * quick-login flag. Everything else is session state set by other code.
 */
using System;
using UnityEngine;
using System.Text;

/*
	创建时间：	2015/1/28 10:52:28
	功能描述：	账号数据
*/

public class DataAccount
{
	private string KEY_ACCOUNT = "account";
	private string KEY_PASSWORD = "password";
	private string KEY_MAC_ADDRESS = "macAddress";
	/// <summary>
	/// This key is public, unlike the others, so other code can read the quick-login flag that
	/// SaveAccount sets to 1.
	/// </summary>
	public string KEY_QUICK_LOGIN = "quickLogin";
	public int accountID = 0; //账号ID
	
	public string account = string.Empty;	//账号
	public string password = string.Empty;	//密码
	public string macAddress = string.Empty;	//机器码
	public string sdkAccount = string.Empty; //SDK账号
	public string sessionID = string.Empty; //sdk session
	public bool isReconnection; //是否断线重连
	public int server_list_index; //选择的分区
	public int chargeNum;
	public sbyte openType = -1; //账号登录类型（快速游戏，选择服务器）

	public DataAccount()
	{
		Init();
	}
	private void Init()
	{
		account = PlayerPrefs.GetString(KEY_ACCOUNT, string.Empty);
		password = PlayerPrefs.GetString(KEY_PASSWORD, string.Empty);
		macAddress = string.Empty;

		// A stored key with an empty value is treated the same as a missing key, and both generate
		// a fresh code.
		if(PlayerPrefs.HasKey(KEY_MAC_ADDRESS))
		{
			macAddress = PlayerPrefs.GetString(KEY_MAC_ADDRESS);
			if(string.IsNullOrEmpty(macAddress))
			{
				CreateMacAddress();
			}
		}
		else
		{
			CreateMacAddress();
		}

		
	}

	private void CreateMacAddress()
	{
		// The code is "SX", then the timestamp, then a random number. Random.Range with int bounds
		// excludes its maximum, so that number is eight digits from 10000000 to 99999998. It is
		// only kept across runs once SaveAccount stores it.
		macAddress = "SX"+SystemTools.GetSystemTimestamp() + UnityEngine.Random.Range(10000000,99999999);
	}

	public void Destroy()
	{

	}
	/// <summary>
	/// 本地记录玩家账号数据
	/// </summary>
	public void SaveAccount()
	{
		PlayerPrefs.SetInt(KEY_QUICK_LOGIN, 1);
		PlayerPrefs.SetString(KEY_MAC_ADDRESS, macAddress);
		PlayerPrefs.SetString(KEY_ACCOUNT, account);
		PlayerPrefs.SetString(KEY_PASSWORD, password);
		PlayerPrefs.Save();
	}
}
