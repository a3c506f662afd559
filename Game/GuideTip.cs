/*
 * Tip panel with a picture and text; its OK button advances the guide, and Awake blanks both
 * fields first.
 */
using UnityEngine;

public class GuideTip : MonoBehaviour
{
		public UIEventListener okBtnClick;

		public GameObject sacleObj;

		public UISprite spr;

		public UILabel label;

		private void Awake ()
		{
				okBtnClick.onClick = OnOkBtnClick;

				label.text = string.Empty;

				spr.spriteName = string.Empty;
		}

		private void Start ()
		{

		}

		private void OnOkBtnClick (GameObject _obj)
		{
				Main.guide.Next ();
		}

		/// <summary>
		/// A _des of "0" leaves the label blank.
		/// </summary>
		public void SetInfo (string _des, string _picName)
		{
				if (_des != "0") {
						label.text = _des;
				}

				spr.spriteName = _picName;
				spr.MakePixelPerfect ();
		}
}
