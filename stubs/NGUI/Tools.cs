// Stands in for NGUI's helpers NGUITools and NGUIMath (the members the game calls).
using UnityEngine;

public static class NGUITools
{
    // A copy of prefab under parent, at the parent's origin with unit scale and the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // Detaches first so the parent's child count drops at once.
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        if (obj is Transform) obj = (obj as Transform).gameObject;
        if (obj is GameObject) (obj as GameObject).transform.parent = null;
        Object.Destroy(obj);
    }

    // Activating an object whose children are all inactive activates them too, as NGUI does.
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        if (state) Activate(go.transform);
        else go.SetActive(false);
    }

    static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        for (int i = 0; i < t.childCount; ++i)
            if (t.GetChild(i).gameObject.activeSelf) return;
        for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i));
    }

    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null) return null;
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null) box = go.AddComponent<BoxCollider>();
        UpdateWidgetCollider(go);
        return box;
    }

    // Sizes the object's BoxCollider to the rectangle of its widget.
    public static void UpdateWidgetCollider(GameObject go)
    {
        if (go == null) return;
        BoxCollider box = go.GetComponent<BoxCollider>();
        UIWidget w = go.GetComponent<UIWidget>();
        if (box == null || w == null) return;
        Vector2 po = w.pivotOffset;
        box.center = new Vector3((0.5f - po.x) * w.width, (0.5f - po.y) * w.height, 0f);
        box.size = new Vector3(w.width, w.height, 0f);
    }
}

public static class NGUIMath
{
    // Where pivot sits in a rectangle, 0..1 on each axis, y up.
    public static Vector2 GetPivotOffset(UIWidget.Pivot pivot)
    {
        int p = (int)pivot;
        return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
    }

    // A world point seen by worldCam, as a point local to relativeTo's parent under uiCam.
    public static Vector3 WorldToLocalPoint(Vector3 worldPos, Camera worldCam, Camera uiCam, Transform relativeTo)
    {
        // Both cameras share the screen, so screen space stands in for viewport space.
        if (worldCam != uiCam) worldPos = uiCam.ScreenToWorldPoint(worldCam.WorldToScreenPoint(worldPos));
        if (relativeTo == null || relativeTo.parent == null) return worldPos;
        return relativeTo.parent.InverseTransformPoint(worldPos);
    }
}
