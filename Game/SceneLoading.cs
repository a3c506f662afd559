/*
 * Takes the loading scene from config loading, through choosing or creating a character, into the
 * game. After entering the game it sends a batch of data requests, and completions are tallied
 * through CountCmd, which the image coroutines here also call. When the tally reaches 19 it starts
 * the first battle or switches to the UI scene. Notice and card-group images are downloaded by
 * coroutines under the persistent data path.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;

using UnityEngine;

using VALBEZA;


public class SceneLoading : SceneBase
{
    public UITexture TexBg;
	public UILabel labProgress;
	public UISlider pro;
	protected override void Awake()
	{
		base.Awake();
		// The completion callback is hooked in Awake, before Start schedules loading, so it is in
		// place whenever loading finishes.
		Main.loading.completeFun = LoadingComplete;
	

		TexBg.mainTexture = Main.netResource.GetImageFromAB("denglujiemian");
	}


	protected override void Start()
	{
		base.Start();
		        
		if (Main.scene != null)
		{
			Debug.Log("Start SceneLoading !");
			Main.scene.loading = this;
			Main.scene.currentScene = this;
		
			// Loading starts through Invoke by method name after 0.2 s, and StartLoading waits
			// another 0.2 s the same way, so renaming these methods breaks the string lookups.
			Invoke("StartLoading", 0.2f);
		}
	}

	public override void Destroy()
	{
		EndLoading();
		base.Destroy();
	}


	public override void Run(float _time)
	{
		base.Run(_time);
	}

	public override void UpdateUi()
	{
	}

	void StartLoading()
	{
		Debug.Log("开始加载配置文件......");
		if (Main.loading != null)
		{
			this.Invoke("_loadConfig", 0.2F);
		}
	}
	void _loadConfig(){
		
			Main.monoTool.LoadingConfigList();


	}
	public void SetProgress(float currentValue)
	{
		
		// currentValue is a fraction from 0 to 1; 0.4567 shows as 45.67% and sets the slider to
		// 0.4567.
		labProgress.text=string.Format("{0:N2}%",currentValue*100);
		pro.value=currentValue;
	}

	void EndLoading()
	{

	}



	void LoadingComplete()
	{
		Debug.Log("==============================加载成功 !");
		EndLoading();

		if (Main.cmd != null)
		{
			Main.cmd.character.GetCharacterList();
		}
	}

	public void LoadingFail(string _failRes = "NULL")
	{
		Debug.Log("加载失败 :" + _failRes);
		EndLoading();
	}

	public void CheckCharacterList(Role[] _characterArray)
	{
		
		// Only the first character is used. A non-empty array whose first entry is null matches
		// neither branch, so nothing happens.
		if (_characterArray != null && _characterArray.Length >= 1 && _characterArray[0] != null)
		{
			Debug.Log("已经有角色，直接进入游戏 ! 角色ID :" + _characterArray[0].id);

			if (Main.data != null)
			{
				Main.data.character.SaveCharacterData(_characterArray[0]);
			}
			if (Main.cmd != null)
			{
				Main.cmd.login.EnterGame(_characterArray[0].id);
			}
		}
		else if (_characterArray == null || _characterArray.Length == 0)
		{
			Debug.Log("没有角色，进入创建角色界面 !");

			if (Main.scene != null)
			{
				Main.cmd.character.CreateCharacter();
			}
		}
	}

	public void CreateComplete(Role _character)
	{
		Debug.Log("创建角色成功，进入游戏 ！角色ID : " + _character.id + " 角色名字 : " + _character.name);

		if (Main.data != null)
		{
			Main.data.character.SaveCharacterData(_character);
		}
		
		if (Main.cmd != null)
		{
			Main.cmd.login.EnterGame(_character.id);
		}
	}

	public void EnterGameComplete()
	{


		if (Main.cmd != null)
		{
			// The counter is reset before the requests go out, so CountCmd counts this batch from
			// zero.
			Main.data.cmdCount = 0;

			Main.cmd.character.GetMyHaveSkillList();
			Main.cmd.character.GetVipInfo();                //获得VIP信息
			Main.cmd.lottery.GetLotteryInfo();              //获得十连抽信息
			Main.cmd.equip.GetEquipBag();                   //获得装备背包信息
			Main.cmd.bag.GetBagList();                      //获得药物背包信息
			Main.cmd.fight.GetPvpInfo();                    //获得竞技场信息
			Main.cmd.chapter.GetBattleListByChapterID();    //获得关卡列表信息
			Main.cmd.chapter.GetRewardList(1);              //获得主线关卡宝箱信息
			Main.cmd.character.GetNoticeInfo();             //获得公告信息
			Main.cmd.lottery.ChargeReward(0,0);             //获得充值奖励信息
			Main.cmd.lottery.ChargeRewardLimit(0,0);        //获得限时充值奖励信息
			Main.cmd.character.PlayerSign(0);               //签到信息
			Main.cmd.character.VipGold(0);                  //获得VIP金币状态
			Main.cmd.mail.GetMailList(50);                  //获得邮箱信息
			Main.cmd.character.GetCardGroupInfo();          //获得卡组信息
			Main.cmd.lottery.GetBlackMarketList();          //黑市信息
			Main.cmd.personMission.GetRewardMissionList();        //获得成就信息
			Main.cmd.personMission.NewHandMissionList();    //新手任务信息
		}
	}

	/// <summary>
	/// 统计协议数量
	/// </summary>
	public void CountCmd()
	{
		Main.data.cmdCount++;


		// The check uses equality, so calls after the count passes 19 never run completion again,
		// and it runs at most once per reset.
		if (Main.data.cmdCount == 19)
		{
			GetCharacterDataComplete();
		}
	}


	public void GetCharacterDataComplete()
	{
		// A player whose current stage is still the configured first battle is sent straight into
		// it; otherwise the UI scene loads.
		if (Main.data.chapter.GetcurrentStageId() == Main.config.global.firstBattleID)
		{
			Main.cmd.chapter.PlayerBattle(Main.config.global.firstBattleID);
		}
		else
		{
			Main.scene.ChangeSceneState(DefScene.SceneState.UI);
		}
	}


	/// <summary>
	/// 获得公告图片
	/// </summary>
	public void DownLoadNoticeImage(BillBoardInfo[] boardList, int version)
	{
		// StartCoroutine runs the coroutine up to its first yield at once, so with an empty list
		// CountCmd is called before noticeImgCount is set.
		StartCoroutine(_downloadImage(boardList, version));

		Main.data.character.noticeImgCount = boardList.Length;
	}

	IEnumerator _downloadImage(BillBoardInfo[] boardList, int version)
	{
		string downUrl = string.Format("{0}{1}", DefLoading.WEB_XML_ADDRESS, (int)MonoTool.languageType);
		string savePath = string.Format("{0}/NoticeImage/{1}", Application.persistentDataPath, (int)MonoTool.languageType);

		// The folder is wiped and recreated on each call, so only this batch's notices remain.
		if (Directory.Exists(savePath))
		{
			Directory.Delete (savePath, true);
		}

		Directory.CreateDirectory(savePath);

		for (int n = 0; n < boardList.Length; n++)
		{
			
			WWW www = new WWW(downUrl + "/" + boardList[n].content);
			yield return www;

			// Each file is saved under its index with the original extension, so content "a/b.png"
			// at n = 2 becomes Img2.png.
			if (www.isDone)
			{
				string[] strTemp = boardList[n].content.Split(new char[] { '.' });
				string suffix = strTemp[strTemp.Length - 1];
				string imgPath = string.Format("{0}/Img{1}.{2}", savePath, n, suffix);
				if (IsInsideFolder(savePath, imgPath))
				{
					File.WriteAllBytes(imgPath, www.bytes);
				}
			}
		}


		if (MonoTool.languageType == MonoTool.langType.CHINESE)
		{
			PlayerPrefs.SetInt("NOTICE_CHINESE_VER", version);
		}
		else if (MonoTool.languageType == MonoTool.langType.CHINESE_TRADITIONAL)
		{
			PlayerPrefs.SetInt("NOTICE_CHINESE_TRADITIONAL_VER", version);
		}

		Main.scene.loading.CountCmd();
	}




	/// <summary>
	/// 下载卡组图标
	/// </summary>
	public void DownLoadCardGroupImage(string[] iconArray)
	{
		StartCoroutine(_downImage(iconArray));
	}

	IEnumerator _downImage(string[] iconArray)
	{
		string savePath = string.Format("{0}/CardGroupImg/", Application.persistentDataPath);

		if (!Directory.Exists(savePath))
		{
			Directory.CreateDirectory(savePath);
		}

		for (int n = 0; n < iconArray.Length; n++)
		{
			string filePath = savePath + iconArray[n];
			if (!IsInsideFolder(savePath, filePath))
			{
				continue;
			}

			// Icons already on disk are not downloaded again, and a failed download is not
			// written.
			if (!File.Exists(filePath))
			{
				string downUrl = string.Format("{0}CardGroupImg/{1}", DefLoading.WEB_XML_ADDRESS, iconArray[n]);
				WWW www = new WWW(downUrl);
				yield return www;

				if (www.isDone && string.IsNullOrEmpty(www.error))
				{
					File.WriteAllBytes(filePath, www.bytes);
				}
			}
		}

		Main.scene.loading.CountCmd();
	}

	/// <summary>
	/// Both paths are made absolute, and path must lie strictly under baseDir. The added trailing
	/// separator stops "/data/img" from matching "/data/img2/x", and the length check rejects
	/// baseDir itself, so a name like "../x" returns false.
	/// </summary>
	private static bool IsInsideFolder(string baseDir, string path)
	{
		string root = Path.GetFullPath(baseDir);
		if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
		{
			root += Path.DirectorySeparatorChar;
		}
		string full = Path.GetFullPath(path);
		return full.StartsWith(root, StringComparison.Ordinal) && full.Length > root.Length;
	}
}
