/*
 * Hosts the bounty mission panel: routes its button clicks, switches the detail view between the
 * no-mission and accepted-mission states, and runs a confirm dialog. The dialog reports the
 * pressed button to whichever callback opened it.
 */
using UnityEngine;
using VALBEZA;

public class UiOfferReward : BaseUiPanel
{
		public delegate void MissionDialogDelegate(GameObject go);

		/// <summary>
		/// Callback for the open dialog. It receives the pressed button, so one handler can tell
		/// confirm from cancel.
		/// </summary>
		private event MissionDialogDelegate m_DialogBtnEvent;
	
		public GameObject ObjMissionDialog;
		public UILabel LabTitle;
		public UILabel LabDiaInfo;
		public UiOfferRewardDetail offerRewardDetail;

		public override void ClickEvent (GameObject obj)
		{
				if(Input.touchCount < 2) {
						Main.sound.PlayBtnAudio();
						switch(obj.name) {
						case "BtnGiveUp":
								// A fresh count of 0 shows a tip. Otherwise the confirm dialog
								// opens only if IsCanFresh is true.
								if(Main.data.mission.GetFreshCount() == 0) {
										Main.tips.AlertTip(Main.config.language.GetInfoByIndex(51038));
								}else if(Main.data.mission.IsCanFresh()) {
										ShowMissionDia(Main.config.language.GetInfoByIndex(51037),_giveUpMission);
								}
								break;
						case "BtnClose":
								gameObject.SetActive(false);
								break;
						case "BtnCancel":
								// Cancel runs the callback, then closes the dialog and shows the
								// detail view again.
								if(m_DialogBtnEvent != null) {
										m_DialogBtnEvent(obj);
										ObjMissionDialog.SetActive(false);
										offerRewardDetail.gameObject.SetActive(true);
								}
								break;
						case "BtnConfirm":
								// Confirm only runs the callback; _giveUpMission closes the dialog
								// itself through SetIsGetMission.
								if(m_DialogBtnEvent != null) {
										m_DialogBtnEvent(obj);
								}
								break;
						default:
								break;
						}
				}
		}

		void OnEnable ()
		{
				base.OnEnable ();
				// A MissionType of 0 counts as no accepted mission.
				SetIsGetMission(!(Main.data.mission.MissionType == 0));
		}

		void _giveUpMission(GameObject obj) {
				if(obj.name == "BtnConfirm") {
						// After the give-up command is sent, the panel switches back to the
						// no-mission view.
						Main.cmd.personMission.RewardMissionManage(0,0,0);
						SetIsGetMission(false);
				}
		}

		//是否接到任务
		public void SetIsGetMission (bool isGetMission)
		{
				int index = isGetMission ? 51027 : 51026;
				LabTitle.text = Main.config.language.GetInfoByIndex(index);
				offerRewardDetail.IsGetMission(isGetMission);
				ObjMissionDialog.SetActive(false);

				// The first entry of each list is indexed directly, so both lists must hold at
				// least one entry here.
				MissionReward mission = Main.data.mission.GetMissionRewardList()[0];
				RewardItem rewardItem = Main.data.mission.GetRewardItemList()[0];

				offerRewardDetail.ShowMissionDetail(mission,rewardItem);
		}

		//需要弹出框询问是否成功操作记录回调
		public void ShowMissionDia (string info,MissionDialogDelegate btnEvent)
		{
				LabDiaInfo.text = info;
				m_DialogBtnEvent = btnEvent;
				// Hides the detail view while the dialog is open, and the stored callback replaces
				// any earlier one.
				offerRewardDetail.gameObject.SetActive(false);
				ObjMissionDialog.SetActive(true);
		}
}
