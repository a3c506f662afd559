/*
 * Equipment icon that shows an item's texture, name, quality frame, rank stars and upgrade marker,
 * using the shared IcoInfo helpers. A data entry with ID 0 is drawn as an empty slot. The
 * two-argument SetInfo also stores a callback, which is called with this icon when it is clicked.
 */
using UnityEngine;

public class IcoEquip : IcoInfo
{
    public Click clickFun;
    private DefEquip.EquipData equipData;
    public string pId;
    public delegate void Click(IcoEquip ico);

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = MouseClick;
    }
    public void SetInfo(DefEquip.EquipData _data)
    {
        pId = _data.pID;
        // ID 0 marks an empty slot: the texture, name background and glow are hidden, but the data
        // is still stored for GetData.
        if (_data.ID != 0)
        {
            equipData = _data;
            if (LabName != null)
            {
                LabName.text = SystemTools.GetStr(equipData.name);
            }
            SetTex(_data.ico);
            SetNameBg(equipData.quality);
            SetIcoFrameByQuality(equipData.quality);
        }
        else
        {
            equipData = _data;
            if (LabName != null)
            {
                LabName.text = "";
            }
            iconspr.enabled = false;
            nameBg.enabled = false;
            spr.gameObject.SetActive(false);
        }
        // Rank and upgrade are set for empty slots too, and the upgrade check looks at the next
        // level.
        SetRankInfo(_data.level);
        SetUpgrade(_data.ID, _data.level + 1);
    }
    public void SetInfo(DefEquip.EquipData _data, Click clickFun)
    {
        SetInfo(_data);
        this.clickFun = clickFun;
        UIEventListener.Get(gameObject).onClick = MouseClick;
    }
    void MouseClick(GameObject _obj)
    {
        if (clickFun != null)
        {
            clickFun(this);
        }
    }
    public DefEquip.EquipData GetData()
    {
        return this.equipData;
    }
}
