/*
 * Base page with empty virtual hooks for subclasses, which can register a page as current through
 * Main.scene.ui.
 */
using UnityEngine;

public class UiPageBase : BaseUiPanel
{
		protected virtual void Awake ()
		{
		}

		// Use this for initialization
		protected virtual void Start ()
		{
				base.Start ();
		}

		public virtual void Run (float _time)
		{
		}

		public virtual void UpdateUi ()
		{
		}

		public virtual void SetCurrentPage ()
		{
				// Nothing happens when no UI scene is present.
				if (Main.scene.ui != null) {
						Main.scene.ui.SetCurrentPage (this);
				}
		}

		public override void ClickEvent (GameObject obj)
		{
				
		}
}
