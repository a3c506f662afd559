/*
 * Overlay for one guide step, built from four mask pieces around a hole plus a middle mask. Guide
 * sizes and positions it, then calls exactly one of DragGem, DragSkill, Point, Tip, Des or NpcHp.
 * Each of these turns on its visual and may spawn a description or speaker panel beside the
 * overlay. Clicking any mask piece invokes maskClickFun. Destroy must run before the object is
 * destroyed, because effects and panels live under other parents.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideNormal : MonoBehaviour
{
		/// <summary>
		/// Set by Guide to Next for description and NPC steps; while it is null, mask clicks do
		/// nothing.
		/// </summary>
		public MaskClick maskClickFun = null;

		/// <summary>
		/// SetSize expects at least four pieces: 0 above, 1 below, 2 left, 3 right.
		/// </summary>
		public UIEventListener[] maskListenerArray;

		public UIEventListener maskMiddle;

		/// <summary>
		/// Gem effects parented to the effect root; Destroy removes them.
		/// </summary>
		private List<GameObject> effectList = new List<GameObject> ();

		public GameObject pointObj;

		public GameObject dragObj;

		public GameObject npcHpObj;

		public GameObject dragCol;

		public GameObject dragRow;

		/// <summary>
		/// Guide compares this with the step ID to avoid recreating the same overlay.
		/// </summary>
		public int guideID;

		private GameObject guideTarget = null;

		private bool isUpdatePos = false;

		private int offsetX = 0;

		private int offsetY = 0;

		private GuideDes des = null;

		private GuideTip tip = null;

		private GuideDemo demo = null;

		public delegate void MaskClick (bool _isCheck);

		private void Awake ()
		{
				if (maskListenerArray != null) {
						for (int i = 0; i < maskListenerArray.Length; i++) {
								maskListenerArray [i].onClick = OnMaskClick;
						}
				}

				maskMiddle.onClick = OnMaskClick;
		}

		private void Start ()
		{

		}

		/// <summary>
		/// Re-anchors on the target every frame, so the overlay tracks a moving or scrolling
		/// target.
		/// </summary>
		private void Update ()
		{
				if (guideTarget != null && isUpdatePos == true) {
						transform.position = guideTarget.transform.position;

						Vector3 pos = transform.localPosition;
						pos.x += offsetX;
						pos.y += offsetY;
						transform.localPosition = pos;
				}
		}

		private void OnMaskClick (GameObject _obj)
		{
				if (maskClickFun != null) {
						maskClickFun.Invoke (true);
				}
		}

		public void Destroy ()
		{
				for (int i = 0; i < effectList.Count; i++) {
						if (effectList [i] != null) {
								MonoBehaviour.Destroy (effectList [i]);
						}
				}

				effectList.Clear ();

				if (des != null && des.gameObject != null) {
						MonoBehaviour.Destroy (des.gameObject);
				}

				des = null;

				if (tip != null && tip.gameObject != null) {
						MonoBehaviour.Destroy (tip.gameObject);
				}

				tip = null;

				if (demo != null && demo.gameObject != null) {
						MonoBehaviour.Destroy (demo.gameObject);
				}

				demo = null;
		}

		/// <summary>
		/// Converts each gem cell's position from UI-camera space into main-camera world space so
		/// the effects line up with the grid; z is zeroed and layer 9 is applied. isCol selects the
		/// column or row hint.
		/// </summary>
		public void DragGem (Transform _effectParent, DefGuide.GuideData _data, bool _isCol = false)
		{
				GameObject prefab = Main.netResource.GetPrefab ("guide_effect1");

				if (prefab != null && _effectParent != null) {
						for (int i = 0; i < _data.gemList.Count; i++) {
								PVEGridItem grid = Main.scene.fightPVE.grid.GetGrid ((int)_data.gemList [i].x, (int)_data.gemList [i].y);

								if (grid != null) {
										GameObject obj = Main.monoTool.InstantiateObj (prefab);
										obj.transform.parent = _effectParent;
										obj.transform.localScale = Vector3.one;
										Vector3 pos = Camera.main.ScreenToWorldPoint (UICamera.mainCamera.WorldToScreenPoint (grid.transform.position));
										pos.z = 0f;
										obj.transform.position = pos;
										obj.transform.localPosition = new Vector3 (obj.transform.localPosition.x, obj.transform.localPosition.y, 0f);
										Main.monoTool.SetLayer (obj, 9);
										effectList.Add (obj);
								}
						}
				}

				if (_isCol == true) {
						dragCol.gameObject.SetActive (true);
				} else {
						dragRow.gameObject.SetActive (true);
				}

				CheckTipDes (_data);
		}

		public void DragSkill (DefGuide.GuideData _data)
		{
				maskMiddle.gameObject.SetActive (false);

				dragObj.SetActive (true);

				CheckTipDes (_data);
		}

		public void Point (DefGuide.GuideData _data)
		{
				pointObj.SetActive (true);

				CheckTipDes (_data);
		}

		public void Tip (DefGuide.GuideData _data)
		{
				maskMiddle.gameObject.SetActive (true);

				GameObject prefab = Main.netResource.GetPrefab ("GuidePanel");

				if (prefab != null) {
						GameObject obj = Main.monoTool.InstantiateObj (prefab);
						obj.transform.parent = transform.parent;
						obj.transform.localScale = Vector3.one;
						obj.transform.localPosition = Vector3.zero;

						tip = obj.GetComponent<GuideTip> ();
						tip.SetInfo (_data.tips, _data.tipPicName);
				}

				CheckTipDes (_data);
		}

		public void Des (DefGuide.GuideData _data)
		{
				maskMiddle.gameObject.SetActive (true);

				CheckTipDes (_data);
		}

		/// <summary>
		/// A tipDes of "0" means no text. A single part creates a plain GuideDes; more parts create
		/// a GuideDemo. So "Hello" gives a description, while "Name-Text-3" gives a speaker panel.
		/// </summary>
		private void CheckTipDes (DefGuide.GuideData _data)
		{
				if (_data.tipDes != "0") {
						List<string> desList = Main.monoTool.CutString (_data.tipDes, '-');

						if (desList.Count == 1) {
								CreateDes (_data);
						} else {
								CreateDemo (_data);
						}
				}
		}

		private void CreateDes (DefGuide.GuideData _data)
		{
				if (_data.tipDes != "0") {
						GameObject prefab = Main.netResource.GetPrefab ("GuideDesTip");

						if (prefab != null) {
								GameObject obj = Main.monoTool.InstantiateObj (prefab);
								obj.transform.parent = transform.parent;
								obj.transform.localScale = Vector3.one;
								obj.transform.localPosition = Vector3.zero;

								des = obj.GetComponent<GuideDes> ();
								des.SetInfo (_data.desTipLocation, _data.tipDes);
						}
				}
		}

		private void CreateDemo (DefGuide.GuideData _data)
		{
				GameObject prefab = Main.netResource.GetPrefab ("GuideDemo");

				if (prefab != null) {
						GameObject obj = Main.monoTool.InstantiateObj (prefab);
						obj.transform.parent = transform.parent;
						obj.transform.localScale = Vector3.one;
						obj.transform.localPosition = Vector3.zero;

						demo = obj.GetComponent<GuideDemo> ();
						demo.SetInfo (_data.desTipLocation, _data.tipDes);
				}
		}

		public void NpcHp (DefGuide.GuideData _data)
		{
				maskMiddle.gameObject.SetActive (true);

				npcHpObj.SetActive (true);

				CheckTipDes (_data);
		}

		/// <summary>
		/// Moves each mask piece outward by half the size to open the hole. For 110×110: top +55,
		/// bottom −55, left −55, right +55. The shifts add to the current positions, so each call
		/// widens the hole further.
		/// </summary>
		public void SetSize (float _width, float _height)
		{
				if (maskListenerArray != null && maskListenerArray.Length >= 4) {
						Vector3 btn0Pos = maskListenerArray [0].transform.localPosition;
						btn0Pos.y += _height / 2;
						maskListenerArray [0].transform.localPosition = btn0Pos;

						Vector3 btn1Pos = maskListenerArray [1].transform.localPosition;
						btn1Pos.y -= _height / 2;
						maskListenerArray [1].transform.localPosition = btn1Pos;

						Vector3 btn2Pos = maskListenerArray [2].transform.localPosition;
						btn2Pos.x -= _width / 2;
						maskListenerArray [2].transform.localPosition = btn2Pos;

						Vector3 btn3Pos = maskListenerArray [3].transform.localPosition;
						btn3Pos.x += _width / 2;
						maskListenerArray [3].transform.localPosition = btn3Pos;
				}
		}

		/// <summary>
		/// With _isUpdatePos true, Update keeps the overlay on the target using these offsets.
		/// </summary>
		public void SetPosInfo (GameObject _guideTarget, bool _isUpdatePos, int _offsetX, int _offsetY)
		{
				guideTarget = _guideTarget;

				isUpdatePos = _isUpdatePos;

				offsetX = _offsetX;

				offsetY = _offsetY;
		}
}
