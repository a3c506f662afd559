/*
 * Adds the prefab named by PrefabName as a child in Awake. For "UI" only, it enables the
 * SpringPanel on the child SceneUi's scroll view 0.01 s later.
 */
using UnityEngine;

public class ResetUIPrefab : MonoBehaviour
{
    public string PrefabName;

    void Awake()
    {
        GameObject prefab = Main.netResource.GetPrefab(PrefabName);
        NGUITools.AddChild(this.gameObject, prefab);
    }

    void Start()
    {
        if (PrefabName == "UI")
        {
            Invoke("_enableSpring", 0.01f);
        }
    }

    private void _enableSpring()
    {
        SceneUi sceneui = transform.GetComponentInChildren<SceneUi>();
        sceneui.panelScrollView.GetComponent<SpringPanel>().enabled = true;
    }
}
