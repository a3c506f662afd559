/*
 * Runs a step-by-step tutorial. It loads the current step's config record into data and waits
 * until the scene shows the page that step expects. It then spawns a GuidePrefab overlay whose
 * GuideNormal component draws the step. StartGuide either requests the saved step through
 * Main.cmd.guide.GetStep or checks at once. Start resolves the saved step and may request stage
 * info with GetBattleInfo, whose reply arrives in GetBattleInfoComplete. Next moves data to the
 * following ID and saves it, and the other Next variants advance only when the current step's
 * target or type matches; isGetInfo blocks Check while a request is pending, and isSceneMask pairs
 * OpenSceneMask with CloseSceneMask.
 */
using UnityEngine;

public class Guide
{
		/// <summary>
		/// Current step record; an ID of 0 means there is no active step, and most methods test
		/// data.ID before acting.
		/// </summary>
		private DefGuide.GuideData data = new DefGuide.GuideData ();

		private Transform guideParent = null;

		private Transform effectParent = null;

		/// <summary>
		/// Set when an overlay is created and cleared by Next; read through IsGuideNow.
		/// </summary>
		private bool isGuideNow = false;

		public bool isConnect = true;

		private GuideNormal guideNormal = null;

		/// <summary>
		/// True while OpenSceneMask has disabled the scene colliders, so CloseSceneMask re-enables
		/// them only once.
		/// </summary>
		private bool isSceneMask = false;

		/// <summary>
		/// True while a GetBattleInfo or GetStep request is outstanding; Check does nothing while
		/// it is set.
		/// </summary>
		private bool isGetInfo = false;

		public Guide ()
		{
				Init ();
		}

		private void Init ()
		{
		}

		public void Destroy ()
		{
		}

		public void Run (float _time)
		{

		}

		/// <summary>
		/// No Create method spawns anything until guideParent is set; a null effectParent makes
		/// DragGem skip its gem effects.
		/// </summary>
		public void  SetParent (Transform _parent, Transform _effectParent = null)
		{
				guideParent = _parent;
				effectParent = _effectParent;
		}

		/// <summary>
		/// The isFirst flag makes the first call fetch the step instead of checking; later calls
		/// re-run Check against the current data.
		/// </summary>
		public void StartGuide ()
		{
				if (Main.data.guide.isFirst == true) {
						Main.data.guide.isFirst = false;
						isGetInfo = true;
						Main.cmd.guide.GetStep ();
				} else {
						Check ();
				}
		}

		/// <summary>
		/// A saved step of 0 is treated as step 1.
		/// </summary>
		public void Start ()
		{
				isGetInfo = false;

				int step = Main.data.guide.step;
				if (step == 0) {
						step = 1;
				}

				if (step != 0) {
						data = Main.config.guide.GetGuideData (step);

						// A step past the last configured ID means the tutorial is finished, so
						// only the mask is released.
						if (step > Main.config.guide.GetLastID ()) {
								CloseSceneMask ();
						} else if (data.relinkType == 1) {
								isGetInfo = true;

								Main.cmd.chapter.GetBattleInfo (data.relinkValue);
						} else {
								StartCheck ();
						}
				}
		}

		/// <summary>
		/// If the linked stage is not finished, this steps back one ID before StartCheck. Example:
		/// data.ID 12 with an unfinished stage loads record 11, and StartCheck then jumps to record
		/// 11's connectID.
		/// </summary>
		public void  GetBattleInfoComplete (ProtocolClient.SC_StageInfo _data)
		{
				isGetInfo = false;

				if (_data.stage.finished == false) {
						data = Main.config.guide.GetGuideData (data.ID - 1);

						StartCheck ();
				} else {
						StartCheck ();
				}
		}

		/// <summary>
		/// Replaces data with the record named by connectID and calls Check with relink checking
		/// off. The connected step is therefore shown directly even if it has relinkType 1.
		/// </summary>
		private void StartCheck ()
		{
				if (data.ID != 0) {
						isConnect = false;

						data = Main.config.guide.GetGuideData (data.connectID);

						Check (false);
				}
		}

		/// <summary>
		/// Closes the mask first, then acts only when the scene matches the step's page. Page 5
		/// needs a PVE fight, 2 the skill page, 4 the PVE page, 3 the PVP page and 1 the shop page.
		/// Page 6 matches while the game-over tip is showing but creates nothing. A matching page
		/// either requests stage info (relinkType 1 with _isCheckRelink) or creates the overlay.
		/// </summary>
		public void Check (bool _isCheckRelink = true)
		{
				CloseSceneMask ();

				if (data.ID != 0) {
						// A stage-info request is pending; GetBattleInfoComplete will restart the
						// check.
						if (isGetInfo == true) {
						} else {
								if (data.page == 5 && Main.scene.fightPVE != null) {
										if (data.relinkType == 1 && _isCheckRelink == true) {
												isGetInfo = true;

												Main.cmd.chapter.GetBattleInfo (data.relinkValue);
										} else {
												CreateGuide ();
										}
								} else if (data.page == 6 && Main.scene.fightPVE != null && Main.scene.fightPVE.ui.gameOver.gameOverTip != null) {
								} else if (data.page == 2 && Main.scene.ui != null && Main.scene.ui.IsPageSkill () == true) {
										if (data.relinkType == 1 && _isCheckRelink == true) {
												isGetInfo = true;

												Main.cmd.chapter.GetBattleInfo (data.relinkValue);
										} else {
												CreateGuide ();
										}
								} else if (data.page == 4 && Main.scene.ui != null && Main.scene.ui.IsPagePve () == true) {
										if (data.relinkType == 1 && _isCheckRelink == true) {
												isGetInfo = true;

												Main.cmd.chapter.GetBattleInfo (data.relinkValue);
										} else {
												CreateGuide ();
										}
								} else if (data.page == 3 && Main.scene.ui != null && Main.scene.ui.IsPagePvp () == true) {
										if (data.relinkType == 1 && _isCheckRelink == true) {
												isGetInfo = true;

												Main.cmd.chapter.GetBattleInfo (data.relinkValue);
										} else {
												CreateGuide ();
										}
								} else if (data.page == 1 && Main.scene.ui != null && Main.scene.ui.IsPageShop () == true) {
										if (data.relinkType == 1 && _isCheckRelink == true) {
												isGetInfo = true;

												Main.cmd.chapter.GetBattleInfo (data.relinkValue);
										} else {
												CreateGuide ();
										}
								}
						}
				}
		}

		/// <summary>
		/// Returns early if an overlay for this ID already exists, so repeated Check calls don't
		/// rebuild it. Types 2 and 3 spawn only when the fight's next round equals data.round:
		/// GetRound 2 with data.round 3 spawns, while GetRound 3 does not.
		/// </summary>
		private void CreateGuide ()
		{
				if (guideNormal != null && guideNormal.guideID == data.ID) {
						return;
				}

				if (data.type == 5) {
						CreateDes ();
				} else if (data.type == 2) {
						int round = Main.scene.fightPVE.controller.GetRound ();
						if (round + 1 == data.round) {
								CreateDragGem ();
						}
				} else if (data.type == 3) {
						int round = Main.scene.fightPVE.controller.GetRound ();
						if (round + 1 == data.round) {
								CreateDragSkill ();
						}
				} else if (data.type == 4) {
						CreatePoint ();
				} else if (data.type == 1) {
						CreateTip ();
				} else if (data.type == 6) {
						CreateNpcHp ();
				}
		}

		/// <summary>
		/// Places the hand between the two cells in moveTargetList, with a fixed 110×110 hole.
		/// Equal column indices mean the two cells share a column, so isCol selects the column
		/// animation.
		/// </summary>
		private void CreateDragGem ()
		{
				Clear ();

				GameObject prefab = Main.netResource.GetPrefab ("GuidePrefab");

				if (prefab != null && guideParent != null) {
						Vector3 start = Main.scene.fightPVE.grid.GetGrid ((int)data.moveTargetList [0].x, (int)data.moveTargetList [0].y).transform.position;

						Vector3 end = Main.scene.fightPVE.grid.GetGrid ((int)data.moveTargetList [1].x, (int)data.moveTargetList [1].y).transform.position;

						bool isCol = false;

						if ((int)data.moveTargetList [0].x == (int)data.moveTargetList [1].x) {
								isCol = true;
						}

						// Midpoint of the two cells; cells at world x 0 and 2 give x 1.
						start.x += (end.x - start.x) / 2;
						start.y += (end.y - start.y) / 2;

						GameObject obj = Main.monoTool.InstantiateObj (prefab);
						// The parent is set before the world position so that the offsets below
						// are applied in guideParent's local units.
						obj.transform.parent = guideParent;
						obj.transform.localScale = Vector3.one;
						obj.transform.position = start;

						Vector3 pos = obj.transform.localPosition;
						pos.x += data.offsetX;
						pos.y += data.offsetY;
						obj.transform.localPosition = pos;

						guideNormal = obj.GetComponent<GuideNormal> ();
						guideNormal.guideID = data.ID;
						guideNormal.SetSize (110, 110);
						guideNormal.DragGem (effectParent, data, isCol);

						isGuideNow = true;
				}
		}

		/// <summary>
		/// Anchors the overlay on the tagged target and sizes the hole from that target's collider
		/// or sprite.
		/// </summary>
		private void CreateDragSkill ()
		{
				Clear ();

				GameObject prefab = Main.netResource.GetPrefab ("GuidePrefab");

				GameObject obj = FindTarget (data.targetName);

				if (prefab != null && guideParent != null && obj != null) {
						GameObject newObj = Main.monoTool.InstantiateObj (prefab);
						newObj.transform.parent = guideParent;
						newObj.transform.localScale = Vector3.one;
						newObj.transform.position = obj.transform.position;

						Vector3 pos = newObj.transform.localPosition;
						pos.x += data.offsetX;
						pos.y += data.offsetY;
						newObj.transform.localPosition = pos;

						guideNormal = newObj.GetComponent<GuideNormal> ();
						guideNormal.guideID = data.ID;
						SetSizeWithTarget (obj);
						guideNormal.DragSkill (data);

						isGuideNow = true;
				}
		}

		/// <summary>
		/// Centred overlay; a mask click calls Next, so a tap anywhere advances the step.
		/// </summary>
		private void CreateDes ()
		{
				Clear ();

				GameObject prefab = Main.netResource.GetPrefab ("GuidePrefab");

				if (prefab != null && guideParent != null) {
						GameObject obj = Main.monoTool.InstantiateObj (prefab);
						obj.transform.parent = guideParent;
						obj.transform.localScale = Vector3.one;
						obj.transform.localPosition = Vector3.zero;

						guideNormal = obj.GetComponent<GuideNormal> ();
						guideNormal.guideID = data.ID;
						guideNormal.maskClickFun = new GuideNormal.MaskClick (Next);
						guideNormal.Des (data);

						isGuideNow = true;
				}
		}

		/// <summary>
		/// No maskClickFun is set here; advancing comes from GuideTip's OK button, which calls
		/// Main.guide.Next.
		/// </summary>
		private void CreateTip ()
		{
				Clear ();

				GameObject prefab = Main.netResource.GetPrefab ("GuidePrefab");

				if (prefab != null && guideParent != null) {
						GameObject obj = Main.monoTool.InstantiateObj (prefab);
						obj.transform.parent = guideParent;
						obj.transform.localScale = Vector3.one;
						obj.transform.localPosition = Vector3.zero;

						guideNormal = obj.GetComponent<GuideNormal> ();
						guideNormal.guideID = data.ID;
						guideNormal.Tip (data);

						isGuideNow = true;
				}
		}

		/// <summary>
		/// Disables dragging on the target so the user taps it rather than scrolls; Next(string)
		/// re-enables it through OpenDrag. SetPosInfo makes the overlay follow the target each
		/// frame with the same offsets.
		/// </summary>
		private void CreatePoint ()
		{
				Clear ();

				GameObject prefab = Main.netResource.GetPrefab ("GuidePrefab");

				GameObject obj = FindTarget (data.targetName);

				if (prefab != null && guideParent != null && obj != null) {
						GameObject newObj = Main.monoTool.InstantiateObj (prefab);
						newObj.transform.parent = guideParent;
						newObj.transform.localScale = Vector3.one;
						newObj.transform.position = obj.transform.position;

						CloseDrag (obj);

						Vector3 pos = newObj.transform.localPosition;
						pos.x += data.offsetX;
						pos.y += data.offsetY;
						newObj.transform.localPosition = pos;

						guideNormal = newObj.GetComponent<GuideNormal> ();
						guideNormal.SetPosInfo (obj, true, data.offsetX, data.offsetY);
						guideNormal.guideID = data.ID;
						SetSizeWithTarget (obj);
						guideNormal.Point (data);

						isGuideNow = true;
				}
		}

		/// <summary>
		/// Requires the target to exist, but places the overlay at world zero rather than on the
		/// target; a mask click advances.
		/// </summary>
		private void CreateNpcHp ()
		{
				Clear ();

				GameObject prefab = Main.netResource.GetPrefab ("GuidePrefab");

				GameObject obj = FindTarget (data.targetName);

				if (prefab != null && guideParent != null && obj != null) {
						GameObject newObj = Main.monoTool.InstantiateObj (prefab);
						newObj.transform.parent = guideParent;
						newObj.transform.localScale = Vector3.one;
						newObj.transform.position = Vector3.zero;

						guideNormal = newObj.GetComponent<GuideNormal> ();
						guideNormal.guideID = data.ID;
						guideNormal.maskClickFun = new GuideNormal.MaskClick (Next);
						guideNormal.NpcHp (data);

						isGuideNow = true;
				}
		}

		/// <summary>
		/// Returns the first object tagged "guide" whose name matches, or null. The "0" guard reads
		/// data.targetName, which every caller here also passes in.
		/// </summary>
		private GameObject FindTarget (string _targetName)
		{
				if (data.targetName != "0") {
						GameObject[] guideObjArray = GameObject.FindGameObjectsWithTag ("guide");

						if (guideObjArray != null) {
								for (int i = 0; i < guideObjArray.Length; i++) {
										if (guideObjArray [i].name == _targetName) {
												return guideObjArray [i];
										}
								}
						}
				}

				return null;
		}

		/// <summary>
		/// A BoxCollider's size takes priority over a UISprite's size; with neither, the mask keeps
		/// its prefab layout.
		/// </summary>
		private void SetSizeWithTarget (GameObject _target)
		{
				if (guideNormal != null && _target != null) {
						BoxCollider collider = _target.GetComponent<BoxCollider> ();

						if (collider != null) {
								guideNormal.SetSize (collider.size.x, collider.size.y);
								return;
						}

						UISprite sprite = _target.GetComponent<UISprite> ();

						if (sprite != null) {
								guideNormal.SetSize (sprite.width, sprite.height);
								return;
						}
				}
		}

		/// <summary>
		/// GuideNormal.Destroy removes effects and panels parented outside the overlay before the
		/// overlay object itself is destroyed.
		/// </summary>
		private void Clear ()
		{
				if (guideNormal != null) {
						guideNormal.Destroy ();

						if (guideNormal.gameObject != null) {
								MonoBehaviour.Destroy (guideNormal.gameObject);
						}
				}

				guideNormal = null;
		}

		private void CloseDrag (GameObject _target)
		{
				if (_target != null) {
						UIDragScrollView dragScrollView = _target.gameObject.GetComponent<UIDragScrollView> ();

						if (dragScrollView != null) {
								dragScrollView.enabled = false;
						}

						UiPageItemDragDirection direction = _target.gameObject.GetComponent<UiPageItemDragDirection> ();

						if (direction != null) {
								direction.enabled = false;
						}
				}
		}

		private void OpenDrag (GameObject _target)
		{
				if (_target != null) {
						UIDragScrollView dragScrollView = _target.gameObject.GetComponent<UIDragScrollView> ();

						if (dragScrollView != null) {
								dragScrollView.enabled = true;
						}

						UiPageItemDragDirection direction = _target.gameObject.GetComponent<UiPageItemDragDirection> ();

						if (direction != null) {
								direction.enabled = true;
						}
				}
		}

		public bool IsGuideNow ()
		{
				return isGuideNow;
		}

		/// <summary>
		/// Only gem-drag steps can allow a swap, and either direction matches. With moveTargetList
		/// (2,3) and (2,4), both (2,3,2,4) and (2,4,2,3) return true; every other type returns
		/// false.
		/// </summary>
		public bool IsCanSwap (int _col0, int _row0, int _col1, int _row1)
		{
				if (data.type == 2) {
						if (data.moveTargetList [0].x == _col0) {
								if (data.moveTargetList [0].y == _row0) {
										if (data.moveTargetList [1].x == _col1) {
												if (data.moveTargetList [1].y == _row1) {
														return true;
												}
										}
								}
						}

						if (data.moveTargetList [0].x == _col1) {
								if (data.moveTargetList [0].y == _row1) {
										if (data.moveTargetList [1].x == _col0) {
												if (data.moveTargetList [1].y == _row0) {
														return true;
												}
										}
								}
						}
				}

				return false;
		}

		public string GetGuideName ()
		{
				return data.targetName;
		}

		/// <summary>
		/// At the last ID this saves ID+1, which Start later reads as finished, and sets data.ID to
		/// 0. Otherwise it loads ID+1, saves it and re-checks when _isCheck is true. Example: last
		/// ID 20 with current 20 saves 21; current 7 loads 8 and saves 8. If the loaded record has
		/// ID 0, nothing is saved and the guide stops.
		/// </summary>
		public void Next (bool _isCheck = true)
		{
				CloseSceneMask ();

				Clear ();

				isGuideNow = false;

				if (data.ID != 0) {
						if (data.ID == Main.config.guide.GetLastID ()) {
								Main.cmd.guide.SaveStep (data.ID + 1);

								data.ID = 0;
						} else {
								data = Main.config.guide.GetGuideData (data.ID + 1);

								if (data.ID != 0) {
										Main.cmd.guide.SaveStep (data.ID);

										if (_isCheck == true) {
												Check ();
										}
								}
						}
				}
		}

		/// <summary>
		/// Advances only when the clicked name equals the current step's target, first restoring
		/// the drag that CreatePoint disabled.
		/// </summary>
		public void Next (string _targetName, bool _isCheck = true)
		{
				CloseSceneMask ();

				if (data.targetName != "0" && data.targetName == _targetName) {
						GameObject obj = FindTarget (data.targetName);

						if (obj != null) {
								OpenDrag (obj);
						}

						Next (_isCheck);
				}
		}

		/// <summary>
		/// Ignored unless the current step is a skill drag.
		/// </summary>
		public void SkillNext ()
		{
				CloseSceneMask ();

				if (data.type == 3) {
						Next ();
				}
		}

		/// <summary>
		/// Passes false, so the next step is saved but not shown until Check is called again.
		/// </summary>
		public void SwapNext ()
		{
				CloseSceneMask ();

				if (data.type == 2) {
						Next (false);
				}
		}

		/// <summary>
		/// With _isCheckData false, the mask can go up even when no step is active. It disables the
		/// scene's guide colliders and every skill icon collider; isSceneMask stops a second call
		/// from repeating this.
		/// </summary>
		public void OpenSceneMask (bool _isCheckData = true)
		{
				bool isSuc = false;

				if (_isCheckData == true) {
						if (Main.scene.ui != null && data.ID != 0 && isSceneMask == false) {
								isSuc = true;
						}
				} else {
						if (Main.scene.ui != null && isSceneMask == false) {
								isSuc = true;
						}
				}

				if (isSuc == true) {
						isSceneMask = true;

						BoxCollider[] colliderArray = Main.scene.ui.guideColliderArray;

						if (colliderArray != null) {
								for (int i = 0; i < colliderArray.Length; i++) {
										colliderArray [i].enabled = false;
								}
						}

						Main.scene.ui.pageSkill.skillList.CloseAllIcoCollider ();
				}
		}

		/// <summary>
		/// Needs Main.scene.ui; when it is null, isSceneMask stays set and the colliders stay
		/// disabled.
		/// </summary>
		private void CloseSceneMask ()
		{
				if (isSceneMask == true && Main.scene.ui != null) {
						isSceneMask = false;

						BoxCollider[] colliderArray = Main.scene.ui.guideColliderArray;

						if (colliderArray != null) {
								for (int i = 0; i < colliderArray.Length; i++) {
										colliderArray [i].enabled = true;
								}
						}

						Main.scene.ui.pageSkill.skillList.OpenAllIcoCollider ();
				}
		}
}
