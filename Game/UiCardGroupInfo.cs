/*
 * Builds and maintains the list of card-group offers not yet bought. SetInfo reuses the scene's
 * first entry and clones the template for the rest. GetItemsHeight derives the scroll height from
 * the entry count. After a purchase, CardGroupBuySuccess requests fresh data, rebinds the
 * remaining entries to the shorter list and hides the last one.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiCardGroupInfo : MonoBehaviour
{
    private const float ITEM_HEIGHT = 460f;
    public GameObject ObjFirstGroupInfo;
    public GameObject ObjGroupInfo;

    private List<GroupInfo> infoList = null;

    public void SetInfo()
    {
        // The list is built only on the first call; later calls keep the existing entries.
        if (infoList == null)
        {
            infoList = new List<GroupInfo>();
            List<DataCardGroup.CardGroupInfo> itemList = Main.data.cardGroup.GetNotByGroupInfo();
            if (itemList.Count == 0)
            {
                ObjFirstGroupInfo.SetActive(false);
            }
            GameObject obj;
            for (int i = 0; i < itemList.Count; i++)
            {
                if (i != 0)
                {
                    obj = NGUITools.AddChild(gameObject, ObjGroupInfo);
                    // Index 1 sits at y = -510 and each later index 460 lower, so index 3 lands at
                    // -510 - 460 * 2 = -1430.
                    obj.transform.localPosition = new Vector3(0f, -510f - ITEM_HEIGHT * (i - 1), 0);
                }
                else
                {
                    obj = ObjFirstGroupInfo;
                }
                GroupInfo groupInfo = obj.GetComponent<GroupInfo>();
                groupInfo.SetInfo(itemList[i]);
                this.infoList.Add(groupInfo);
            }
        }
    }

    public float GetItemsHeight()
    {
        if (this.infoList.Count == 0)
            return 340f;
        // An empty list reports 340. Otherwise the height is 845 for the first entry plus 462.3
        // per extra one, so 3 entries give 2 * 462.3 + 845 = 1769.6.
        return (this.infoList.Count - 1) * 462.3f + 845f;
    }

    public void CardGroupBuySuccess(int itemId)
    {
        Main.cmd.character.GetCharacterData();
        Main.cmd.bag.GetBagList();
        Main.data.cardGroup.RemoveItemById(itemId);

        List<DataCardGroup.CardGroupInfo> dataList = Main.data.cardGroup.GetNotByGroupInfo();
        if (dataList.Count == 0)
        {
            ObjFirstGroupInfo.SetActive(false);
        }


        // The data list is one shorter after RemoveItemById, so entries are rebound in order. The
        // last entry is the one hidden and dropped, not the one that was bought.
        for (int i = 0; i < infoList.Count - 1; i++)
        {
            infoList[i].SetInfo(dataList[i]);
        }

        GameObject obj = infoList[infoList.Count - 1].gameObject;
        obj.SetActive(false);
        infoList.RemoveAt(infoList.Count - 1);
        Main.scene.ui.pageShop.SetChargePos();
    }
}
