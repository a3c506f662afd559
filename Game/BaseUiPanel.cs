/*
 * Base for NGUI popup panels. On enable it can put a shadow mask behind the panel and play an
 * opening scale tween. On disable it hides that mask and rewinds the tween. On Start it prepares
 * each button in objClick and sends its clicks to the subclass's ClickEvent.
 */
using UnityEngine;

public abstract class BaseUiPanel : MonoBehaviour
{
	public GameObject[]		objClick;
	public TweenScale tweenScale;
	public abstract void ClickEvent(GameObject obj);

	private UiMask uiMask;

	public bool isEnableShadow;
	
	protected void OnEnable()
	{
		if (isEnableShadow) {
			uiMask = Main.tips.CreateMask (this.transform.parent.gameObject);
			if (uiMask != null) {
				uiMask.ShowMaskPanel (this.gameObject.GetComponent<UIPanel> ());
							}
		}

		if (this.tweenScale != null) {
			this.tweenScale.PlayForward ();
				}
	}

	protected void OnDisable()
	{
		if (uiMask != null) {
				uiMask.HideMaskPanel ();
		}

		if (this.tweenScale != null) {
			// Sets the scale to 0.9 and rewinds the tween, so the next PlayForward in OnEnable
			// replays the opening animation from the shrunken size.
			this.tweenScale.transform.localScale = Vector3.one*.9f;
			this.tweenScale.ResetToBeginning();
		}
	}

	protected void Start()
	{
		for(int i=0;i<objClick.Length;i++)
		{
			SetBtnBaseInfo(objClick[i]);
			UIEventListener.Get(objClick[i]).onClick = ClickEvent;
		}
	}
	
	protected void playBtnSound(){
			Main.sound.PlayBtnAudio();
	}
	
	/// <summary>
	/// Adds the button-down sound to the button. If it has no BoxCollider, adds one sized to the
	/// widget, since NGUI clicks need a collider. Unless isSetBtnScale is false, it also sets a
	/// UIButtonScale that shrinks to 0.95 on press.
	/// </summary>
	public static void SetBtnBaseInfo(GameObject objBtn,bool isSetBtnScale = true)
	{
		Main.monoTool.AddBtnSound(objBtn,"Sound/ButtonDown");
		BoxCollider bCollider = objBtn.GetComponent<BoxCollider>();
		
		if(bCollider == null)
		{
			objBtn.AddComponent<BoxCollider>();
			NGUITools.UpdateWidgetCollider(objBtn); 
		}

		if (isSetBtnScale)
		{
			UIButtonScale btnScale = objBtn.GetComponent <UIButtonScale>();
			
			if (btnScale == null)
			{
				btnScale = objBtn.AddComponent <UIButtonScale>();
			}
			
			btnScale.hover = new Vector3(1,1,1);
			btnScale.pressed = new Vector3(0.95f,0.95f,0.95f);
			btnScale.duration = 0.01f;
		}


	}
	
}
