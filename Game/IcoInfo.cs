/*
 * Base icon component shared by equipment and skill icons, with helpers that set the texture, the
 * quality-based name background and glow frame, a row of rank stars and an upgrade marker. Most
 * optional parts are checked for null, so a prefab may leave out the name background, glow, rank
 * label, star template or upgrade marker. SetTex and SetHaventColor expect their parts to be
 * present. Stars are cloned from a hidden template when needed and kept in a list, so when the
 * rank drops they are hidden and reused, not destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class IcoInfo : MonoBehaviour
{
    public UISprite nameBg;
    public UISprite spr;
    public UITexture iconspr;
    public UILabel LabRank;
    public GameObject ObjRank;
    public GameObject ObjIsUpgrade;
    public UILabel LabName;

    /// <summary>
    /// Star clones created so far; the list only grows, and entries beyond the current rank are
    /// hidden.
    /// </summary>
    private List<GameObject> objStarRankList = new List<GameObject>();

    public void SetTex(string texName)
    {
        iconspr.enabled = true;
        iconspr.mainTexture = Main.netResource.GetImageFromAB(texName);
    }
    /// <summary>
    /// Quality 3 and 4 each get their own name background and a visible glow sprite, while every
    /// other quality uses the default background and hides the glow. This method also changes spr,
    /// so spr must be assigned whenever nameBg is.
    /// </summary>
    public void SetNameBg(int quality)
    {
        if (nameBg != null)
        {
            nameBg.enabled = true;
            if (quality == 3)
            {
                nameBg.spriteName = "kapaiwenzilandi";
                spr.gameObject.SetActive(true);
                spr.spriteName = "lanfaguang";
            }
            else if (quality == 4)
            {
                nameBg.spriteName = "kapai wenzi zidi";
                spr.gameObject.SetActive(true);
                spr.spriteName = "zifaguang";
            }
            else
            {
                nameBg.spriteName = "kapai wenzi di";
                spr.gameObject.SetActive(false);
            }
        }
    }
    public void SetIcoFrameByQuality(int quality)
    {
        if (spr != null)
        {
            if (quality == 3)
            {
                spr.gameObject.SetActive(true);
                spr.spriteName = "lanfaguang";
            }
            else if (quality == 4)
            {
                spr.gameObject.SetActive(true);
                spr.spriteName = "zifaguang";
            }
            else
            {
                spr.gameObject.SetActive(false);
            }
        }
    }
    private void _setRankLabel(int rank)
    {
        if (LabRank != null)
        {
            // A rank of zero hides the label instead of showing 0.
            if (rank != 0)
            {
                LabRank.text = string.Format("[b]{0}[-]", rank);
                LabRank.gameObject.SetActive(true);
            }
            else
            {
                LabRank.gameObject.SetActive(false);
            }
        }
    }
    public GameObject SetRankInfo(int rank, float starWidth = 15, float startPosY = -76)
    {
        _setRankLabel(rank);
        if (ObjRank != null)
        {
            ObjRank.SetActive(false);
            // Clones stars until there is one for each rank; the template itself stays hidden and
            // only serves as the source.
            while (objStarRankList.Count < rank)
            {
                GameObject star = NGUITools.AddChild(ObjRank.transform.parent.gameObject, ObjRank);
                star.SetActive(true);
                objStarRankList.Add(star);
            }
            float startPosX = 0;
            // Both branches give the same offset, -(rank - 1) * starWidth / 2, which centres the
            // row on x = 0. For rank 3 and width 15 the stars land at -15, 0 and 15.
            if (rank % 2 == 0)
            {
                startPosX -= starWidth / 2 * (rank - 1);
            }
            else
            {
                startPosX -= starWidth * (rank - 1) / 2;
            }
            int baseDepth = ObjRank.GetComponent<UISprite>().depth;
            for (int i = 0; i < rank; i++)
            {
                objStarRankList[i].transform.localPosition = new Vector3(startPosX + i * starWidth, startPosY, 0);
                // Depth falls from left to right, so each star draws over the one to its right;
                // the first star gets baseDepth + rank - 1.
                objStarRankList[i].GetComponent<UISprite>().depth = baseDepth + (rank-i-1);
                objStarRankList[i].gameObject.SetActive(true);
            }
            for (int i = rank; i < objStarRankList.Count; i++)
            {
                objStarRankList[i].SetActive(false);
            }
            // Returns the rightmost visible star, or null when the rank is zero or there is no
            // template.
            if (rank != 0)
            {
                return objStarRankList[rank - 1];
            }
            else
            {
                return null;
            }
            
        }
        return null;
    }
    public void SetUpgrade(int itemId, int level)
    {
        if (ObjIsUpgrade != null)
        {
            DefGoods.ObjUpgradeData upGradeData = Main.config.goods.GetPointItemData(itemId, level);
            int pointCount = Main.data.bag.GetCount(upGradeData.pointItemID);
            int allCount = Main.data.bag.GetCount(DataBag.ALL_POWERFUL_SOUL);
            // The marker shows when the bag count of the specific upgrade item plus the
            // DataBag.ALL_POWERFUL_SOUL count reaches the required number and the target level is
            // at most 5. For example, with 3 plus 2 owned and 5 needed, it shows.
            if ((pointCount + allCount >= upGradeData.num) && (level <= 5))
            {
                ObjIsUpgrade.SetActive(true);
            }
            else
            {
                ObjIsUpgrade.SetActive(false);
            }
        }
    }
    public void SetHaventColor()
    {
        // The upgrade marker is hidden along with the shader change, so an icon shown this way
        // never offers an upgrade.
        iconspr.shader = Shader.Find("Unlit/GrayShader");
        ObjIsUpgrade.SetActive(false);
    }
}
