/*
 * Drives the mailbox panel: a scrolling list of mail rows, a reading view with attachment icons,
 * and buttons to claim attachments or delete mail. Rows are cloned from the mailItem template and
 * kept in mailItems, while loadCount tracks how many rows have been laid out so that each new page
 * continues below the last one. Opening a mail marks it read, lowers the unread badge and tells
 * the server the new count. Claiming attachments sends the server command, then updates both the
 * rows and the cached mail data. The badge label's own text serves as the stored unread counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VALBEZA;

public class UiMail : MonoBehaviour
{
		public GameObject ObjMailAttachment;
		public UIScrollView svMailContent;
		public UISprite sprBg;
		public UILabel labNotReadCount;
		public GameObject objGetAttachment;//领取所有附件btn
		public UILabel labTitle;
		public UILabel labContent;
		public GameObject objLoad;
		public UIScrollView sv;
		public GameObject objMailItems;
		public GameObject objMailContent;

		/// <summary>
		/// Buttons whose clicks are routed to _btnClick by GameObject name.
		/// </summary>
		public UIEventListener[]clickListeners;
		public GameObject mailItem;
		List<MailItem>mailItems = new List<MailItem>();
		/// <summary>
		/// Number of rows laid out since the last reload; it sets each new row's vertical offset.
		/// </summary>
		int loadCount;

		int readMailId;//当前已阅读邮件id
		List<GameObject>objAttachmentList = new List<GameObject>();
		/// <summary>
		/// Item id to count for the open mail's non-zero attachments, filled in ReadMail(MailHead)
		/// and shown by the claim popup.
		/// </summary>
		Dictionary<int,int>_dicAttachment = new Dictionary<int, int>();

		void Start ()
		{
				for(int i = 0;i < clickListeners.Length;i++) {
						BaseUiPanel.SetBtnBaseInfo(clickListeners[i].gameObject,true);
						clickListeners[i].onClick = _btnClick;
				}

				sv.onDragFinished = _dragToLoadMail;
		}

		void _btnClick (GameObject obj)
		{
				// Clicks made while two or more fingers are down are ignored.
				if(Input.touchCount < 2) {
						Main.sound.PlayBtnAudio();

						switch(obj.name) {
						case "btnDelAll":
								_deleteAll();
								break;
						case "btnGetAll":
								_getAllAttachment();
								break;
						case "btnDel":
								_deleteSelectItems();
								break;
						case "btnBack":
								ReadMail(false);
								break;
						case "btnGetAttachment":
								//发送领取该邮件附件命令 刷新ui为已领取附件
								Main.cmd.mail.GetAward(new int[]{readMailId});
								_attachmentIsGet(true);
								_getMail(new int[]{readMailId});
								Main.scene.ui.GetItem.SetInfo(_dicAttachment);
								break;
						default:
								break;
						}


				}
		}

		/// <summary>
		/// Runs only when the cached mail count differs from the row count. Existing rows take the
		/// heads at their index, and extra heads get new rows appended after them.
		/// </summary>
		public void RefreshMailItems ()
		{
				MailHead[] tmp = Main.data.mail.GetAllMail();
				if(tmp.Length != mailItems.Count) {
						for(int i = 0;i < tmp.Length; i++) {
								if(i < mailItems.Count) {
										mailItems[i].SetInfo(this,tmp[i]);
								}else {
										_addItems(new MailHead[]{tmp[i]});
								}
						}
				}
		}
		
		public void AddMailItems (MailHead[]mailHeads)
		{
				// A non-zero loadCount means a page is already shown, so the next page is appended
				// after the loading indicator's delay. The first page instead sets the badge and
				// adds its rows at once.
				if(loadCount != 0) {
						StartCoroutine(_loadOtherPage(mailHeads));
				}else {
						SetNotReadCount(Main.data.mail.newMailCount);
						_addItems(mailHeads);
				}
		}

		/// <summary>
		/// Destroys every MailItem under the scroll view, clears the list and resets loadCount, so
		/// the new rows start again from the top position.
		/// </summary>
		public void ReloadMailItems (MailHead[]mailHeads)
		{
				loadCount = 0;
				MailItem[]items = sv.GetComponentsInChildren<MailItem>();
				foreach(MailItem item in items) {
						NGUITools.Destroy(item.gameObject);
				}

				mailItems.Clear();

				_addItems(mailHeads);
		}

		IEnumerator _loadOtherPage (MailHead[]mailHeads)
		{
				yield return new WaitForSeconds(0.5f);
				objLoad.SetActive(false);

				_addItems(mailHeads);
		}

		void _addItems (MailHead[]mailHeads)
		{
				// Each row is a clone of mailItem under the same parent, at y = 190 - loadCount *
				// 75. For example, the third row ever added (loadCount 2) sits at y 40, and the
				// counter grows by one for every row.
				for(int i = 0;i < mailHeads.Length; i++) {
						GameObject tmpGo = NGUITools.AddChild(mailItem.transform.parent.gameObject,mailItem);
						MailItem tmp = tmpGo.GetComponent<MailItem>();
						tmp.SetInfo(this,mailHeads[i]);
						mailItems.Add(tmp);

						tmpGo.transform.localPosition = new Vector3(0,190 - loadCount * 75,0);

						tmpGo.SetActive(true);
						loadCount++;
				}
		}

		//拉到底部加载其他的
		void _dragToLoadMail ()
		{
				SpringPanel ss = sv.GetComponent<SpringPanel>();
				// A new batch of up to 50 mails is requested only if the cached list is not fully
				// loaded and the scroll view's spring is active with a target y above 5.
				if(!Main.data.mail.IsLoadOver() && ss != null && ss.enabled && ss.target.y > 5) {
						objLoad.SetActive(true);
						Main.cmd.mail.GetMailList(50);
				}
		}

		public void ReadMail (string mailContent)
		{
				// The background is reset to 275 and grows by however far the content label
				// exceeds 140. A label 200 high gives an offset of 60 and a background of 335.
				sprBg.height = 275;
				labContent.text = mailContent;
				int offset = labContent.height - 140;
				if(offset > 0) {
						sprBg.height += offset;
				}
		}

		/// <summary>
		/// Switches between the list view (false) and the reading view (true), since only one of
		/// them is visible at a time.
		/// </summary>
		public void ReadMail (bool isRead = true)
		{
				if(isRead) {//阅读
						objMailItems.SetActive(false);
						objMailContent.SetActive(true);
				}else {
						objMailItems.SetActive(true);
						objMailContent.SetActive(false);
				}
		}

		/// <summary>
		/// 阅读邮件
		/// </summary>
		/// <param name="mailHead">Mail head.</param>
		public void ReadMail (MailHead mailHead)
		{
				// The dictionary is cleared first so that the attachments of the mail read before
				// this one are not carried over.
				_dicAttachment.Clear();
				SpringPanel ss = svMailContent.GetComponent<SpringPanel>();
				if(ss != null) {
						ss.target = Vector3.zero;
						ss.enabled = true;
				}

				ReadMail();//打开阅读邮件面板

				labTitle.text = mailHead.title;

				for(int i = 0;i < mailItems.Count;i++) {
						if(mailItems[i].mailId == mailHead.mailId) {
								// A status of 0 is treated as unread. The mail moves to status 1,
								// the badge drops by one, and the new count is sent through
								// Main.cmd.
								if(mailItems[i].mailHead.status == 0) {
										int tmpCount = GetNotReadCount();
										tmpCount--;
										SetNotReadCount(tmpCount);

										Main.cmd.mail.SetNewMailCount(tmpCount);

										mailItems[i].mailHead.status = 1;
										mailItems[i].SetInfo(this,mailItems[i].mailHead);
								}
								// Stops at the first row whose id matches.
								break;
						}
				}

				//设置阅读邮件界面显示内容
				_setAttachmentInfo(mailHead.itemList);
				readMailId = mailHead.mailId;

				//读取合计领取的数量
				int total = 0;
				for(int i = 0;i < mailHead.itemList.Length; i++) {
						if(mailHead.itemList[i].count != 0) {
								total += mailHead.itemList[i].count;
								_dicAttachment.Add(mailHead.itemList[i].itemId,mailHead.itemList[i].count);
						}
				}

				// The claim button is hidden when the attachment counts add up to zero. Otherwise
				// it is greyed if the mail is already at TakeMailAttachment.
				if(total == 0) {
						objGetAttachment.gameObject.SetActive(false);
				}else {
						objGetAttachment.gameObject.SetActive(true);
						if(mailHead.status == (int)E_MailStatus.TakeMailAttachment) {
								_attachmentIsGet(true);
						}else {
								_attachmentIsGet(false);
						}
				}
		}

		///邮件附件
		void _setAttachmentInfo (Item[]itemList)
		{
				// Attachment slots are pooled. All of them are hidden first, existing slots are
				// reused by index, and new slots are cloned only when the mail has more items than
				// were ever shown.
				for(int i = 0;i < objAttachmentList.Count; i++) {
						objAttachmentList[i].SetActive(false);
				}

				for(int i = 0;i < itemList.Length; i++) {
						GameObject go;
						if(i + 1 > objAttachmentList.Count) {
								go = NGUITools.AddChild(objGetAttachment.transform.parent.gameObject,ObjMailAttachment);
								// New slots line up beside the claim button at x = -200 + 70 * i,
								// so the third slot sits at x -60.
								go.transform.localPosition = new Vector3(-200 + 70 * i, objGetAttachment.transform.localPosition.y, 0);
								objAttachmentList.Add(go);
						}else {
								go = objAttachmentList[i];
						}

						go.SetActive(true);

						_setAttachmentIcon(itemList[i],go.GetComponent<UISprite>());

						// Child index 1 of the slot is expected to be the count label.
						go.transform.GetChild(1).GetComponent<UILabel>().text = "+" + itemList[i].count;
				}
		}

		void _setAttachmentIcon (Item item,UISprite SprFrame)
		{
				// A type of -1 means an ordinary item: its sprite is named after the item id and
				// it gets a goods frame. Any other type hides that icon and shows the soul frame,
				// using the goods resource id and a frame chosen by quality.
				int itemType = DataBag.GetSoulType(item.itemId);
				GameObject goItemIcon = MonoTool.GetGameObjectByName(SprFrame.gameObject, "SprItemIcon");
				GameObject goSoulIcon = MonoTool.GetGameObjectByName(SprFrame.gameObject, "SprSoulFrame");
				if(itemType == -1) {//不是魂魄
						UISprite icon = goItemIcon.GetComponent<UISprite>();
						icon.spriteName = item.itemId.ToString();
						// The VIP icon keeps its native size, and the other item icons are scaled
						// to a width of 34 or 50.
						if(item.itemId == DataBag.VIP_ID) {
								icon.MakePixelPerfect();
						}else if(item.itemId == DataBag.ALL_POWERFUL_SOUL) {
								MonoTool.SetSprByWidth(34, icon);
						}else {
								MonoTool.SetSprByWidth(50, icon);
						}

						SprFrame.spriteName = Main.data.bag.GetGoodsFrame(item.itemId);

						SprFrame.enabled = true;
						goItemIcon.SetActive(true);
						goSoulIcon.SetActive(false);
				}else {
						SprFrame.enabled = false;
						goItemIcon.SetActive(false);
						goSoulIcon.SetActive(true);

						UISprite tempSoul = MonoTool.GetGameObjectByName(goSoulIcon, "SprSoul").GetComponent<UISprite>();

						DefGoods.GoodsData goodsData = Main.config.goods.GetGoodsData(item.itemId);
						tempSoul.spriteName = goodsData.resID.ToString();
						MonoTool.SetSprByWidth(60, tempSoul);
						goSoulIcon.GetComponent<UISprite>().spriteName = DataBag.GetSoulFrameByQuality(goodsData.quality);
				}
		}

		//点击领取附件时 修改邮件状态
		void _getMail (int[] mailIdArray)
		{
				// For each id, every matching row is moved to TakeMailAttachment and redrawn, and
				// the cached mail head is updated as well so a later refresh shows the same state.
				for(int j = 0;j < mailIdArray.Length; j++) {
						for(int i = 0;i < mailItems.Count;i++) {
								if(mailItems[i].mailId == mailIdArray[j]) {
										mailItems[i].mailHead.status = (int)E_MailStatus.TakeMailAttachment;
										mailItems[i].SetInfo(this,mailItems[i].mailHead);
								}
						}

						//更新缓存的邮件数据
						Main.data.mail.SetMailHeadStatus(mailIdArray[j],(int)E_MailStatus.TakeMailAttachment);
				}
		}

		//设置附件框的显示
		void _attachmentIsGet (bool isGet)
		{
				// When isGet is true, the sprite is swapped and the BoxCollider disabled, so the
				// button can't be pressed again.
				if(isGet) {//如果领取了 按钮背景变灰 不响应点击事件
						objGetAttachment.GetComponent<UISprite>().spriteName = "dabuthui";
						objGetAttachment.GetComponent<BoxCollider>().enabled = false;
				}else {
						objGetAttachment.GetComponent<UISprite>().spriteName = "xiaobut";
						objGetAttachment.GetComponent<BoxCollider>().enabled = true;
				}
		}

		//点击删除 删除选中的邮件
		void _deleteSelectItems ()
		{
				// Collects the heads of rows whose IsFlag is set. Nothing is sent when no rows are
				// selected.
				List<MailHead>deleteMail = new List<MailHead>();
				for(int i = 0;i < mailItems.Count;i++) {
						if(mailItems[i].IsFlag) {//选中
								deleteMail.Add(mailItems[i].mailHead);
						}
				}

				if(deleteMail.Count != 0) {
						_deleteMail(deleteMail);
				}
		}

		//删除全部邮件
		void _deleteAll ()
		{
				// Same two guards as _deleteMail: every attachment must be claimed and every mail
				// read. Otherwise a tip is shown and nothing is sent.
				if(!Main.data.mail.IsGetAllAttachment()) {
						Main.tips.AlertTip(Main.config.language.GetInfoByIndex(1025));	
						return;
				}else if(!Main.data.mail.IsMailReadAll()) {
						Main.tips.AlertTip(Main.config.language.GetInfoByIndex(39117));	
						return;
				}

				// Sends every cached mail id, then rebuilds the list from whatever the cache
				// returns.
				Main.cmd.mail.DeletMail(Main.data.mail.GetAllMailId());

				//删除后 重置ui
				ReloadMailItems(Main.data.mail.GetAllMail());
		}

		//删除邮件  当邮件还存在未领取的附件时 提示用户先领取，提示所有邮件已读
		void _deleteMail (List<MailHead>headList)
		{
				if(!Main.data.mail.IsGetAllAttachment()) {
						Main.tips.AlertTip(Main.config.language.GetInfoByIndex(1025));	//邮件存在未领取的附件
						return;
				}else if(!Main.data.mail.IsMailReadAll()) {
						Main.tips.AlertTip(Main.config.language.GetInfoByIndex(39117));	//阅读邮箱中的所有邮件，可删除未读邮件
						return;
				}

				// Only the ids are sent; the rows are then rebuilt from the cache.
				List<int>mailDelId = new List<int>();
				for(int i = 0;i < headList.Count; i++) {
						mailDelId.Add(headList[i].mailId);
				}

				Main.cmd.mail.DeletMail(mailDelId.ToArray());

				//删除后 重置ui
				ReloadMailItems(Main.data.mail.GetAllMail());
		}

		//获取所有附件
		void _getAllAttachment ()
		{
				List<int>mailIdArray = Main.data.mail.GetAllAttachment();
				// This count is taken before _getMail changes the statuses. It counts the
				// claimable mails that are still unread (status 0), which is how much the badge
				// must drop.
				int tempCount = mailItems.FindAll(x => mailIdArray.Contains(x.mailId) && x.mailHead.status == 0).Count;
				Main.cmd.mail.GetAward(mailIdArray.ToArray());
				_getMail(mailIdArray.ToArray());
				int tmpCount = GetNotReadCount();
				tmpCount -= tempCount;
				SetNotReadCount(tmpCount);

				Main.cmd.mail.SetNewMailCount(tmpCount);
		}

		//设置未读邮件数量
		public void SetNotReadCount (int count)
		{
				// Negative counts are clamped to 0. At 0 the badge's parent is hidden, yet the
				// label still holds "0", so GetNotReadCount keeps working.
				if(count < 0) {
						count = 0;
				}

				if(count == 0) {//数量为0 不显示背景
						labNotReadCount.transform.parent.gameObject.SetActive(false);
				}else {
						labNotReadCount.transform.parent.gameObject.SetActive(true);
				}
				labNotReadCount.text = count.ToString();
		}

		public int GetNotReadCount ()
		{
				// The unread count exists only as this label's text, so it must hold a number
				// before this is called.
				return int.Parse(labNotReadCount.text);
		}
}
