/*
 * Passes drags on a nested item either to its own scroll view or to the page scroll view tagged
 * UISCROLL, depending on which way the gesture starts. When the drag ends, it snaps the page view
 * to a 768-unit page.
 */
using UnityEngine;

public class UiPageItemDragDirection : MonoBehaviour
{
		bool isMoving;
		public UIScrollView defaultScroll;
		public UIScrollView parentScroll;
		UIDragScrollView self;

		void Start ()
		{
				self = gameObject.GetComponent<UIDragScrollView>();
				if(self.scrollView != null) {
						defaultScroll = self.scrollView;
				}

				parentScroll = GameObject.FindGameObjectWithTag("UISCROLL").GetComponent<UIScrollView>();
		}

		void OnDrag (Vector2 delta)
		{
				if(self == null) {
						return;
				}

				// Only the first movement of a drag decides the target: mostly horizontal goes to
				// the page view, otherwise to the item's own view. The press is moved from the old
				// view to the new one.
				if(!isMoving) {
						isMoving = true;
						if(Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) {
								if(self.scrollView != parentScroll) {
										if(self.scrollView != null) {
												self.scrollView.Press(false);
										}
										self.scrollView = parentScroll;
										if(self.scrollView != null) {
												self.scrollView.Press(true);
										}
								}
						}else {
								if(self.scrollView != defaultScroll) {
										if(self.scrollView != null) {
												self.scrollView.Press(false);
										}
										self.scrollView = defaultScroll;
										if(self.scrollView != null) {
												self.scrollView.Press(true);
										}
								}
						}
				}
		}

		void OnDragEnd ()
		{
				// Clears the flag so the next drag chooses its direction again, then springs the
				// page view to the chosen page.
				isMoving = false;

				if(parentScroll != null) {
						SpringPanel sp = parentScroll.GetComponent<SpringPanel>();
						if(sp == null) {
								sp = parentScroll.gameObject.AddComponent<SpringPanel>();
						}
						Vector3 tempTarget = parentScroll.transform.localPosition;
						sp.target = new Vector3(_getSpringPanelX(tempTarget.x),tempTarget.y,tempTarget.z);
						sp.enabled = true;
				}
		}

		float _getSpringPanelX (float moveValue)
		{
				// Returns the first page i from -2 to 2 for which the position minus i * 768 is
				// below 20. Thus -800 snaps to -768, 300 snaps to 768, and anything past every
				// page falls back to 0.
				for(int i = -2;i < 3;i++) {
						if(moveValue - 768 * i < 20) {
								return i * 768;
						}
				}

				return 0;
		}
}
