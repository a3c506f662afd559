// Stands in for NGUI's controls (UIButtonColor, UIButton, UIButtonScale, UIPlaySound, UIInput, UISlider, UIScrollBar).
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    /// <summary>
    /// These tints are fixed here, while NGUI keeps the hover, pressed and disabled colours as
    /// public fields.
    /// </summary>
    static readonly Color hoverColor = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    static readonly Color pressedColor = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    UIWidget mWidget;
    Color mDefaultColor;

    // Tints the widget on this object for the state: at once, or as a short colour tween.
    public void SetState(State state, bool instant)
    {
        if (mWidget == null)
        {
            mWidget = GetComponent<UIWidget>();
            if (mWidget == null) return;
            mDefaultColor = mWidget.color;
        }
        Color c = state == State.Hover ? hoverColor : state == State.Pressed ? pressedColor : state == State.Disabled ? Color.grey : mDefaultColor;
        if (instant) mWidget.color = c;
        else TweenColor.Begin(gameObject, 0.2f, c);
    }
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    // Enabled, and its collider (if any) enabled.
    public bool isEnabled
    {
        get
        {
            // With no collider, this stub counts the button as enabled. NGUI counts a button as
            // disabled unless it has an enabled collider or 2D collider.
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
    }

    void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
}

public class UIButtonScale : MonoBehaviour
{
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    Vector3 mScale;
    bool mStarted;

    void ScaleTo(Vector3 factor)
    {
        if (!mStarted) { mStarted = true; mScale = transform.localScale; }
        TweenScale.Begin(gameObject, duration, new Vector3(mScale.x * factor.x, mScale.y * factor.y, mScale.z * factor.z));
    }

    /// <summary>
    /// Releasing always goes back to the starting scale, and hover is never used. NGUI goes back to
    /// the hover scale while the pointer is still over the object.
    /// </summary>
    void OnPress(bool isPressed) { if (enabled) ScaleTo(isPressed ? pressed : Vector3.one); }
}

public class UIPlaySound : MonoBehaviour
{
    public enum Trigger { OnClick, OnPress, OnRelease }

    public AudioClip audioClip;
    public Trigger trigger = Trigger.OnClick;
    public float volume = 1f;
    public float pitch = 1f;

    void OnClick() { if (trigger == Trigger.OnClick) Play(); }
    void OnPress(bool isPressed) { if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Play(); }

    void Play()
    {
        if (audioClip == null || !enabled) return;
        AudioSource source = GetComponent<AudioSource>();
        if (source == null) source = gameObject.AddComponent<AudioSource>();
        // pitch is never applied here, unlike NGUI, which sets it on the source.
        source.volume = volume;
        source.PlayOneShot(audioClip);
    }
}

public class UIInput : MonoBehaviour
{
    static UIInput selection;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (v == mValue) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set { if (value) selection = this; else if (selection == this) selection = null; }
    }
}

public class UISlider : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue = 1f;

    // Clamped to 0..1; a change runs onChange.
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UIScrollBar : UISlider { }
