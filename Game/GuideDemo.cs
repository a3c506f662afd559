/*
 * Shows a speaker panel for a tutorial hint. The location picks the top or bottom panel, and a
 * '-'-separated description supplies the name, the text and a portrait key used for both the image
 * and its horizontal offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideDemo : MonoBehaviour
{
		public GameObject bottomTip;
		public UITexture bottomTexture;
		public UILabel bottomNameLabel;
		public UILabel bottomDesLabel;

		public GameObject topTip;
		public UITexture topTexture;
		public UILabel topNameLabel;
		public UILabel topDesLabel;

		private void Awake ()
		{

		}

		private void Start ()
		{

		}

		/// <summary>
		/// Locations 1–2 show the top panel and 3–4 the bottom panel; other values show neither,
		/// though labels are still filled. At least three parts are needed: "A-B-C" gives name A,
		/// text B and image "people_C". With fewer than three parts, the labels and portraits are
		/// left unchanged.
		/// </summary>
		public void SetInfo (int _location, string _des)
		{
				if (_location == 1 || _location == 2) {
						topTip.SetActive (true);
				} else if (_location == 3 || _location == 4) {
						bottomTip.SetActive (true);
				}

				List<string> desList = Main.monoTool.CutString (_des, '-');

				if (desList.Count >= 3) {
						if (bottomDesLabel != null) {
								bottomDesLabel.text = desList [1];
						}

						if (bottomNameLabel != null) {
								bottomNameLabel.text = desList [0];
						}

						if (topDesLabel != null) {
								topDesLabel.text = desList [1];
						}

						if (topNameLabel != null) {
								topNameLabel.text = desList [0];
						}

						Texture tex = Main.netResource.GetImageFromAB ("people_" + desList [2]);

						if (tex != null) {
								if (bottomTexture != null) {
										bottomTexture.gameObject.SetActive (true);

										bottomTexture.mainTexture = tex;
										bottomTexture.MakePixelPerfect ();

										// Only the entry's x is used; it is added to the
										// portrait's current local x.
										Vector3 posItem = Main.monoTool.NpcPosDic [desList [2]];
										Vector3 textureInitPos = bottomTexture.transform.localPosition;
										textureInitPos.x += posItem.x;
										bottomTexture.transform.localPosition = textureInitPos;
								}

								if (topTexture != null) {
										topTexture.gameObject.SetActive (true);

										topTexture.mainTexture = tex;
										topTexture.MakePixelPerfect ();

										Vector3 posItem = Main.monoTool.NpcPosDic [desList [2]];
										Vector3 textureInitPos = topTexture.transform.localPosition;
										textureInitPos.x += posItem.x;
										topTexture.transform.localPosition = textureInitPos;
								}
						} else {
								if (bottomTexture != null) {
										bottomTexture.gameObject.SetActive (false);
								}

								if (topTexture != null) {
										topTexture.gameObject.SetActive (false);
								}
						}
				}
		}
}
