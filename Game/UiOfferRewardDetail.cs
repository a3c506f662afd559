/*
 * Fills the bounty mission detail view: a row of tokens for refreshes used out of the total,
 * reward and target rows rebuilt whenever their counts change, and a refresh countdown. Once a
 * mission has been accepted it also shows the mission's progress and reward icon. The countdown
 * reschedules itself every second while the component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

public class UiOfferRewardDetail : MonoBehaviour
{
		public GameObject ObjGoldReward;
		public GameObject ObjRewardItem;
		public GameObject ObjMissionItem;
		public UILabel LabCountDown;
		public GameObject ObjReward;
		public GameObject ObjMission;
		public GameObject ObjNotHaveReward;
		public GameObject BtnGiveUp;
	
		#region 任务信息
		public GameObject ObjMissionInfo;
		public UILabel LabMissionInfo;
		public UILabel LabMissionProcess;
		public UISprite SprSoulFrame;//任务道具灵魂 项框
		public UISprite SprMissionItem;//任务道具
		public UILabel LabRewardCount;//获取道具数量
		#endregion
		List<UISprite> m_RewardGoldList = new List<UISprite>();
		List<OfferRewardTaskItem> m_RewardObjList = new List<OfferRewardTaskItem>();
		List<OfferRewardMissionItem> m_RewardMissionList = new List<OfferRewardMissionItem>();

		void Start ()
		{
				SetInfo();
		}

		void OnEnable ()
		{
				// Any pending tick is cancelled before ticking at once, so re-enabling never
				// leaves two loops running.
				if(IsInvoking("_showFreshTime")) {
						CancelInvoke("_showFreshTime");
				}

				_showFreshTime();
		}

		#region 接任务数据显示
		public void SetInfo ()
		{
				_setRewardGoldInfo();
				_setTaskRewardInfo();
				_setTaskInfo();
				_isHaveMission(Main.data.mission.IsCanFresh());
		}

		//任务刷新时间
		void _showFreshTime ()
		{
				int leftTime = Main.data.mission.GetFinishTime();
				// At zero the label is cleared and, unless the fresh count is full, a new mission
				// list is requested. Either way the next tick is scheduled one second later.
				if(leftTime == 0) {
						LabCountDown.text = string.Empty;
						if(!Main.data.mission.IsFullFreshCount()) {
								//时间完成后请求任务
								Main.cmd.personMission.GetRewardMissionList();
						}
				}else {
						LabCountDown.text = SystemTools.AutoFormatTime(leftTime);
				}
				Invoke("_showFreshTime",1);
		}

		//任务类型
		public void ShowMissionUI (bool isRewardType)
		{
				ObjReward.SetActive(isRewardType);
				ObjMission.SetActive(!isRewardType);
		}

		//现有赏金任务界面
		void _isHaveMission (bool isHave)
		{
				ObjNotHaveReward.SetActive(!isHave);
				BtnGiveUp.SetActive(isHave);

				// ObjReward follows isHave only for MissionType 0, and the other types leave it
				// alone.
				if(Main.data.mission.MissionType == 0) {//悬赏
						ObjReward.SetActive(isHave);
				}
		}

		//接到任务后显示的界面
		public void IsGetMission (bool isGet)
		{
				ObjMissionInfo.SetActive(isGet);
				// _isHaveMission runs afterwards, so for MissionType 0 it can re-show ObjReward
				// even after it has been hidden here.
				ObjReward.SetActive(!isGet);
				ObjMission.SetActive(false);
				_isHaveMission(Main.data.mission.IsCanFresh());
		}

		//显示当前已完成的任务数
		void _setRewardGoldInfo ()
		{
				int allCount = Main.data.mission.GetAllCount();
				int freshCount = Main.data.mission.GetFreshCount();

				// The token sprites are built only once, at x = -100 + 50 * i. For example,
				// allCount 5 gives x -100, -50, 0, 50, 100.
				if(m_RewardGoldList.Count == 0) {
						float startCoords = -100;
						GameObject newGo;
						GameObject parent = ObjGoldReward.transform.parent.gameObject;
						UISprite temp;

						for(int i = 0;i < allCount; i++) {
								newGo = NGUITools.AddChild(parent,ObjGoldReward);
								newGo.transform.localPosition = new Vector3(startCoords + i * 50,0,0);
								temp = newGo.GetComponent<UISprite>();
								m_RewardGoldList.Add(temp);
						}
				}

				// The first freshCount tokens get one sprite and the rest get the other, so with 5
				// tokens and freshCount 2, tokens 0–1 differ from tokens 2–4.
				for(int i = 0;i < freshCount; i++) {
						m_RewardGoldList[i].spriteName = "xuanshanglingpailiang";
				}

				for(int i = freshCount;i < allCount; i++) {
						m_RewardGoldList[i].spriteName = "xuanshanglingpaian";
				}
		}

		//任务道具悬赏铜钱显示
		void _setTaskRewardInfo ()
		{
				RewardItem[]itemList = Main.data.mission.GetRewardItemList();
				// Rows are destroyed and rebuilt only when their count differs from the data, at x
				// = -170 + 170 * i (-170, 0, 170…). Otherwise the existing rows are just
				// refreshed.
				if(m_RewardObjList.Count != itemList.Length) {//数据不匹配
						while(m_RewardObjList.Count != 0) {
								NGUITools.Destroy(m_RewardObjList[0].gameObject);
								m_RewardObjList.RemoveAt(0);
						}

						GameObject parent = ObjRewardItem.transform.parent.gameObject;
						int itemCount = itemList.Length;
						GameObject go;
						OfferRewardTaskItem temp;
						for(int i = 0;i < itemCount; i++) {
								go = NGUITools.AddChild(parent,ObjRewardItem);
								go.transform.localPosition = new Vector3(-170 + i * 170,0,0);
								go.SetActive(true);
								temp = go.GetComponent<OfferRewardTaskItem>();
								m_RewardObjList.Add(temp);
						}
				}

				for(int i = 0,max = m_RewardObjList.Count; i < max; i++) {
						m_RewardObjList[i].SetInfo(itemList[i]);
				}
		}

		//设置任务任务目标数据显示
		void _setTaskInfo ()
		{
				MissionReward[] taskList = Main.data.mission.GetMissionRewardList();
				// Uses the same rebuild-on-count-change rule and the same layout as the reward
				// rows.
				if(m_RewardMissionList.Count != taskList.Length) {//数据不匹配
						while(m_RewardMissionList.Count != 0) {
								NGUITools.Destroy(m_RewardMissionList[0].gameObject);
								m_RewardMissionList.RemoveAt(0);
						}

						GameObject go;
						OfferRewardMissionItem temp;
						for(int i = 0;i < taskList.Length; i++) {
								go = NGUITools.AddChild(ObjMissionItem.transform.parent.gameObject, ObjMissionItem);
								go.transform.localPosition = new Vector3(-170 + i * 170, 0, 0);
								go.SetActive(true);
								temp = go.GetComponent<OfferRewardMissionItem>();
								m_RewardMissionList.Add(temp);
						}
				}

				for(int i = 0, max = m_RewardMissionList.Count; i < max; i++) {
						m_RewardMissionList[i].SetInfo(taskList[i]);
				}
		}
		#endregion

		#region 接到任务的显示
		public void ShowMissionDetail (MissionReward missionReward,RewardItem item)
		{
				gameObject.SetActive (true);

				string TaskDescribe = Main.config.language.GetInfoByIndex(51030);
				LabMissionInfo.text = TaskDescribe + Main.config.taskPool.GetTaskInfoById(missionReward.taskId).TaskInfo;

				LabRewardCount.text = item.rewardCount.ToString();
				LabMissionProcess.text = string.Format("{0}/{1}", missionReward.havaCount, missionReward.needCount);//任务数目0/...

				int soulType = DataBag.GetSoulType(item.rewardId);
				int resId = item.rewardId;
				DefGoods.GoodsData soul;
				// Soul types 1 and 2 use the goods resource id as the sprite and a quality frame.
				// Any other item uses its own id as the sprite name and no frame.
				if(soulType == 1 || soulType == 2) {//魂魄显示
						soul = Main.config.goods.GetGoodsData(item.rewardId);
						resId = soul.resID;

						SprSoulFrame.gameObject.SetActive(true);
						SprSoulFrame.spriteName = DataBag.GetSoulFrameByQuality(soul.quality);
				}else {
						SprSoulFrame.gameObject.SetActive(false);
				}

				SprMissionItem.spriteName = resId.ToString();
				// The sprite is first set to its native size, then scaled to a width of 50.
				SprMissionItem.MakePixelPerfect();

				MonoTool.SetSprByWidth(50, SprMissionItem);
		}
		#endregion
}
