/*
 * Shows a dark backdrop just beneath a given panel by fading it to half opacity, and when hidden
 * fades it out and then destroys the mask object.
 */
using UnityEngine;

public class UiMask : MonoBehaviour
{
		public UISprite sprBg;

		public void ShowMaskPanel (UIPanel showInfoPanel)
		{
				UIPanel panel = gameObject.GetComponent<UIPanel>();
				// Depth is one below the target panel with the same sorting order, so the mask
				// draws directly behind it.
				panel.depth = showInfoPanel.depth - 1;
				panel.sortingOrder = showInfoPanel.sortingOrder;

				gameObject.SetActive(true);
				_playTween(true);
		}

		public void HideMaskPanel ()
		{
				if(gameObject.activeInHierarchy) {
						_playTween(false);
						// The object is destroyed only after the fade-out has run for the tween's
						// duration.
						float flw = sprBg.GetComponent<TweenAlpha>().duration;
						Invoke("_waitTimeHide",flw);
				}
		}

		void _waitTimeHide ()
		{
				NGUITools.Destroy(gameObject);
		}

		void _playTween (bool isShow)
		{
				// Any existing TweenAlpha is replaced with a fresh one, so each show or hide
				// starts a new 0.5 second fade.
				TweenAlpha ta = sprBg.GetComponent<TweenAlpha>();
				if(ta != null) {
						Destroy(ta);
				}

				ta = sprBg.gameObject.AddComponent<TweenAlpha>();
				if(isShow) {
						ta.from = 0;
						ta.to = 0.5f;
				}else {
						ta.from = 0.5f;
						ta.to = 0;
				}

				ta.duration = 0.5f;
				ta.enabled = true;
		}
}
