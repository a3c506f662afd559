// Stands in for NGUI's scrolling (UIScrollView, UIDragScrollView, UICenterOnChild, SpringPanel): the panel's transform moves, clipOffset follows.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }
    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnDragNotification onDraging;
    public OnDragNotification onStoppedMoving;
    public UICenterOnChild centerOnChild;

    bool mPressed, mDragStarted;
    UIPanel mPanel;

    public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }
    public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
    public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

    // Moves the panel; the clip region moves the other way so the content slides under it.
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition = transform.localPosition + relative;
        if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - relative.x, panel.clipOffset.y - relative.y);
    }

    public void Press(bool pressed)
    {
        if (pressed)
        {
            SpringPanel sp = GetComponent<SpringPanel>();
            if (sp != null) sp.enabled = false;
            mPressed = true;
            return;
        }
        mPressed = false;
        if (mDragStarted)
        {
            mDragStarted = false;
            if (centerOnChild != null && centerOnChild.enabled) centerOnChild.Recenter();
            if (onDragFinished != null) onDragFinished();
        }
        // With no momentum here, onStoppedMoving fires right on release, while NGUI raises it once
        // the moving content has come to rest.
        if (onStoppedMoving != null) onStoppedMoving();
    }

    public void Drag(Vector2 delta)
    {
        if (!mPressed) return;
        if (!mDragStarted)
        {
            mDragStarted = true;
            if (onDragStarted != null) onDragStarted();
        }
        // Unlike NGUI's UIScrollView, which projects the touch onto the panel's plane and adds
        // momentum and bounds restriction, this stub moves the panel by the raw delta at once.
        MoveRelative(new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f));
        if (onDraging != null) onDraging();
    }

    public void ResetPosition() { ResetPosition(contentPivot); }

    // Lines the content's pivot point up with the same point of the visible region.
    public void ResetPosition(UIWidget.Pivot pivot)
    {
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        if (widgets == null || widgets.Length == 0) return;
        float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
        foreach (UIWidget w in widgets)
        {
            Vector2 po = w.pivotOffset;
            float x0 = -po.x * w.width, y0 = -po.y * w.height;
            Vector3 a = transform.InverseTransformPoint(w.transform.TransformPoint(new Vector3(x0, y0, 0f)));
            Vector3 b = transform.InverseTransformPoint(w.transform.TransformPoint(new Vector3(x0 + w.width, y0 + w.height, 0f)));
            xMin = Mathf.Min(xMin, Mathf.Min(a.x, b.x)); xMax = Mathf.Max(xMax, Mathf.Max(a.x, b.x));
            yMin = Mathf.Min(yMin, Mathf.Min(a.y, b.y)); yMax = Mathf.Max(yMax, Mathf.Max(a.y, b.y));
        }
        Vector2 pv = NGUIMath.GetPivotOffset(pivot);
        Vector2 clip = panel != null ? panel.clipOffset : Vector2.zero;
        float dx = clip.x - (xMin + (xMax - xMin) * pv.x);
        float dy = clip.y - (yMin + (yMax - yMin) * pv.y);
        MoveRelative(new Vector3(canMoveHorizontally ? dx : 0f, canMoveVertically ? dy : 0f, 0f));
    }
}

// Hands presses and drags on an item to the scroll view it sits in.
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    protected virtual void Start()
    {
        if (scrollView == null) scrollView = GetComponentInParent<UIScrollView>();
    }

    void OnPress(bool pressed) { if (scrollView != null && enabled && gameObject.activeInHierarchy) scrollView.Press(pressed); }
    void OnDrag(Vector2 delta) { if (scrollView != null && enabled && gameObject.activeInHierarchy) scrollView.Drag(delta); }
}

// Springs the scroll view so the child nearest the middle of the view is centred.
public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;

    UIScrollView mScrollView;
    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    protected virtual void Start() { Recenter(); }

    public void Recenter()
    {
        if (mScrollView == null)
        {
            mScrollView = GetComponentInParent<UIScrollView>();
            if (mScrollView == null) return;
            mScrollView.centerOnChild = this;
        }
        Transform panelTrans = mScrollView.transform;
        UIPanel panel = mScrollView.panel;
        Vector3 center = panel != null ? new Vector3(panel.clipOffset.x, panel.clipOffset.y, 0f) : Vector3.zero;
        Transform closest = null;
        float min = float.MaxValue;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            Vector3 d = panelTrans.InverseTransformPoint(t.position) - center;
            float sqr = d.x * d.x + d.y * d.y;
            if (sqr < min) { min = sqr; closest = t; }
        }
        if (closest == null) { mCenteredObject = null; return; }
        mCenteredObject = closest.gameObject;
        Vector3 offset = panelTrans.InverseTransformPoint(closest.position) - center;
        if (!mScrollView.canMoveHorizontally) offset.x = 0f;
        if (!mScrollView.canMoveVertically) offset.y = 0f;
        offset.z = 0f;
        SpringPanel.Begin(mScrollView.gameObject, panelTrans.localPosition - offset, springStrength).onFinished = onFinished;
    }
}

// Moves a panel towards target a little every frame; onFinished when it arrives.
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    protected virtual void Update()
    {
        Vector3 before = transform.localPosition;
        // This uses scaled Time.deltaTime, so Time.timeScale slows or stops this spring, whereas
        // NGUI's SpringPanel steps on real, unscaled time.
        Vector3 after = before + (target - before) * SpringLerp(strength, Time.deltaTime);
        Vector3 left = after - target;
        bool arrived = left.x * left.x + left.y * left.y + left.z * left.z < 0.01f;
        if (arrived) { after = target; enabled = false; }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
        if (arrived && onFinished != null) onFinished();
    }

    // NGUI's frame-rate independent spring: the share of the distance covered in deltaTime.
    static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float step = 0.001f * strength, cumulative = 0f;
        for (int i = 0; i < ms; ++i) cumulative = Mathf.Lerp(cumulative, 1f, step);
        return cumulative;
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
