/*
 * Shows a plain-text hint in the top or bottom panel, replaying its scale tween.
 */
using UnityEngine;

public class GuideDes : MonoBehaviour
{
		public GameObject bottomTip;
		public UILabel bottomDesLabel;

		public GameObject topTip;
		public UILabel topDesLabel;

		private void Awake ()
		{

		}

		private void Start ()
		{

		}

		/// <summary>
		/// Locations 1–2 use the top panel and 3–4 the bottom; enabling TweenScale starts its
		/// pop-in. Both labels receive the text whichever panel shows.
		/// </summary>
		public void SetInfo (int _location, string _des)
		{
				if (_location == 1 || _location == 2) {
						topTip.SetActive (true);

						TweenScale scale = topTip.GetComponent<TweenScale> ();

						if (scale != null) {
								scale.enabled = true;
						}
				} else if (_location == 3 || _location == 4) {
						bottomTip.SetActive (true);

						TweenScale scale = bottomTip.GetComponent<TweenScale> ();

						if (scale != null) {
								scale.enabled = true;
						}
				}

				if (bottomDesLabel != null) {
						bottomDesLabel.text = _des;
				}

				if (topDesLabel != null) {
						topDesLabel.text = _des;
				}
		}
}
