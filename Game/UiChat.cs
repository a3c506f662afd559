/*
 * On screens 960 pixels tall or shorter, shifts both the top and bottom anchors of the widget by
 * 36 units.
 */
using UnityEngine;

public class UiChat : MonoBehaviour
{
	void Awake ()
	{
		if (Screen.height <= 960)
		{
			UIWidget widget = transform.GetComponent <UIWidget>();
			if (widget != null)
			{
				widget.bottomAnchor.absolute += 36;
				widget.topAnchor.absolute    += 36;
			}
		}
	}
	
	void Start ()
	{
		
	}
}
