/*
 * A button component that calls clickFun, when set, on each NGUI click of its GameObject. It has
 * virtual setters for the label text and sprite name, and each setter skips a widget that is not
 * assigned.
 */
using UnityEngine;

public class UiButton : MonoBehaviour {
	public delegate void Click();
	public Click clickFun;
	public UILabel nameLabel;
	public UISprite picSprite;
	
	protected virtual void Awake()
	{
		
	}

	protected virtual void Start () 
	{
		UIEventListener.Get(gameObject).onClick += MouseClick;
	}
	
	protected virtual void OnDestroy()
	{
		
	}
	
	protected virtual void MouseClick(GameObject _obj)
	{
		if(clickFun != null)
		{
			clickFun();
		}
	}
	
	public virtual void ChangeNameLabelColor()
	{
		if(nameLabel != null)
		{
			
		}
	}
	
	public virtual void ChangeNameLabelText(string _text)
	{
		if(nameLabel != null)
		{
			nameLabel.text = _text;
		}
	}
	
	public virtual void ChangeBtnPic(string _picName)
	{
		if(picSprite != null)
		{
			picSprite.spriteName = _picName;
		}
	}
}
