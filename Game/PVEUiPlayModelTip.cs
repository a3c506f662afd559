/*
 * Shows a text tip whose label fades in when opened, and hides the tip when its close listener is
 * clicked.
 */
using UnityEngine;

public class PVEUiPlayModelTip : MonoBehaviour 
{
    public UIEventListener closeListener;
    public UILabel label;

    void Awake()
    {
        closeListener.onClick = CloseClick;
    }

	void Start () 
    {
	
	}

    void CloseClick(GameObject _obj)
    {
        Close();
    }

    public void SetInfo(string _des)
    {
        label.text = _des;
    }

    public void Open()
    {
        gameObject.SetActive(true);
        // The label starts fully transparent so that the tween below can fade it in.
        label.color = new Color(45f / 255f, 21f / 255f, 9f / 255f, 0);
        TweenAlpha scaleframe = TweenAlpha.Begin(label.gameObject, 0.5f, 1f);
        // The fade runs from zero to full opacity over half a second, after a half-second delay.
        scaleframe.delay = 0.5f;
        scaleframe.from = 0;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
