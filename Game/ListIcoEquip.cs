/*
 * A list cell for one equipment icon. A tap is passed to listIcoClickFun along with this icon.
 * SetInfo stores the equipment ID and then lets the base icon draw the data. The new and installed
 * markers are switched on and off separately.
 */
using UnityEngine;

public class ListIcoEquip : IcoEquip
{
    #region 全局变量

    public delegate void ListIcoClick(ListIcoEquip ico);
    public ListIcoClick listIcoClickFun;
    public GameObject ObjInstalled;
    //装备id
    public int equipId;
    public UISprite sprNew;
    #endregion
    void Start()
    {
        // The click handler is hooked up in Start, so taps do nothing until the object has
        // started.
        UIEventListener.Get(gameObject).onClick = _objClick;
    }
    private void _objClick(GameObject obj)
    {
        if (listIcoClickFun != null)
        {
            listIcoClickFun(this);
        }
    }

    public void SetNewEquip(bool isNew)
    {
        sprNew.gameObject.SetActive(isNew);
        if (isNew)
        {
            // The draw depth is raised only when the marker is shown. Hiding it leaves the depth
            // unchanged.
            sprNew.depth = 19;
        }
    }
    /// <summary>
    /// 设置已安装标记是否显示
    /// </summary>
    /// <param name="isInstall"></param>
    public void SetInstall(bool isInstall)
    {
        ObjInstalled.SetActive(isInstall);
    }

    public void SetInfo(DefEquip.EquipData data)
    {
        equipId = data.ID;
        base.SetInfo(data);
    }



}
