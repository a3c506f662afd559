// Stands in for NGUI's event side: UIEventListener, UIButtonMessage, UICamera (message delivery only) and EventDelegate (calls by method name).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    /// <summary>
    /// Only four of NGUI's callbacks are here. Hover, select, drop, key and the others are absent.
    /// </summary>
    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;
    public VoidDelegate onDragEnd;

    // Reached by the messages UICamera sends to the object.
    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

// Sends functionName to its own object with the clicked object, on a click.
public class UIButtonMessage : MonoBehaviour
{
    public string functionName;

    void OnClick()
    {
        if (enabled && !string.IsNullOrEmpty(functionName)) gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

// Input has no touches here; the host raises events through Notify, as UICamera does after a raycast.
public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> list = new List<UICamera>();
    static int mNotifying;

    public static RaycastHit lastHit;

    // The camera of the first enabled UICamera; the main camera when the scene has none.
    public static Camera mainCamera
    {
        // With no UICamera, this stub falls back to Camera.main, where NGUI gives null.
        get { return list.Count > 0 ? list[0].GetComponent<Camera>() : Camera.main; }
    }

    protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    protected virtual void OnDisable() { list.Remove(this); }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (mNotifying > 10 || go == null || !go.activeInHierarchy) return;
        mNotifying++;
        try { go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver); }
        finally { mNotifying--; }
    }
}

public class EventDelegate
{
    public delegate void Callback();

    public class Parameter
    {
        /// <summary>
        /// Holds only a raw value, while NGUI's Parameter can also read a named field or property
        /// of an object.
        /// </summary>
        public object value;
        public Parameter() { }
        public Parameter(object val) { value = val; }
    }

    MonoBehaviour mTarget;
    string mMethodName;
    Parameter[] mParameters;
    MethodInfo mMethod;
    Callback mCallback;
    bool mCached;

    public EventDelegate() { }
    public EventDelegate(Callback call) { Set(call); }
    public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

    public MonoBehaviour target { get { return mTarget; } set { mTarget = value; Reset(); } }
    public string methodName { get { return mMethodName; } set { mMethodName = value; Reset(); } }

    // Sized to the target method's parameters, as NGUI does, so callers fill them by index.
    public Parameter[] parameters { get { if (!mCached) Cache(); return mParameters; } }

    void Reset() { mCallback = null; mMethod = null; mCached = false; }

    void Set(Callback call)
    {
        Reset();
        mCallback = call;
        if (call != null)
        {
            mTarget = call.Target as MonoBehaviour;
            mMethodName = call.Method.Name;
            mCached = true;
        }
    }

    void Set(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
        Reset();
    }

    void Cache()
    {
        mCached = true;
        if (mCallback != null || mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
        for (System.Type type = mTarget.GetType(); type != null && mMethod == null; type = type.BaseType)
        {
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == mMethodName) { mMethod = m; break; }
        }
        if (mMethod == null)
        {
            Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
            return;
        }
        int count = mMethod.GetParameters().Length;
        if (mParameters == null || mParameters.Length != count)
        {
            Parameter[] old = mParameters;
            mParameters = new Parameter[count];
            for (int i = 0; i < count; ++i)
                mParameters[i] = (old != null && i < old.Length) ? old[i] : new Parameter();
        }
    }

    public bool Execute()
    {
        if (!mCached) Cache();
        if (mCallback != null) { mCallback(); return true; }
        if (mMethod == null) return false;
        object[] args = new object[mParameters.Length];
        for (int i = 0; i < args.Length; ++i) args[i] = mParameters[i].value;
        mMethod.Invoke(mTarget, args.Length == 0 ? null : args);
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                try { del.Execute(); }
                catch (System.Exception ex) { Debug.LogError((ex.InnerException ?? ex).ToString()); }
                if (i >= list.Count) break;
                if (list[i] != del) continue;
            }
            // A delegate always stays in the list after it runs. NGUI removes delegates marked
            // oneShot, and this stub has no such flag.
            ++i;
        }
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        list.Add(del);
    }

    /// <summary>
    /// Returns nothing, unlike NGUI, which returns the new EventDelegate.
    /// </summary>
    public static void Set(List<EventDelegate> list, Callback callback) { Set(list, new EventDelegate(callback)); }
}
