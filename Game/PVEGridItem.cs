/*
 * Unity component for one board cell. It finds the battle path entry whose x and y equal its col
 * and row, keeps that entry, and uses its picture name to show either a sprite or an effect
 * object. All visual children are hidden by SetInfo, and PVEGrid later toggles them through ShowBg
 * and the type-background methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVEGridItem : MonoBehaviour 
{
	private const int GRID_WIDTH = 60;
	private const int GRID_HEIGHT = 60;

	public int col;
    public int row;

    public UISprite bg;
    public GameObject bgEffect;
    public UISprite typeBg;
    public GameObject up;
    public GameObject down;
    public GameObject right;
    public GameObject left;
    public GameObject upLeft;
    public GameObject upRight;
    public GameObject downLeft;
    public GameObject downRight;
    public GameObject showEffect;

    public UILabel label;

    /// <summary>
    /// Set only by SetInfo; stays at its default if no matching entry exists.
    /// </summary>
    private DefChapter.BattlePathData pathData;


    private void Awake()
    {
       
    }

	private void Start () 
	{
	
	}

    public void FindData()
    {
        List<DefChapter.BattlePathData> dataList = Main.data.readyFight.GetBattlePathData();
        if (dataList != null)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                // The first entry with x == col and y == row wins, and later duplicates are
                // ignored.
                if(dataList[i].x == col)
                {
                    if(dataList[i].y == row)
                    {
                        SetInfo(dataList[i]);
                        break;
                    }
                }
            }
        }
    }

    public void SetInfo(DefChapter.BattlePathData _data)
    {
        pathData = _data;

        // Hides every child visual, so a cell shows nothing until ShowBg or ShowTypeBg is called.
        typeBg.gameObject.SetActive(false);

        bg.gameObject.SetActive(false);
        bgEffect.SetActive(false);

        up.SetActive(false);
        down.SetActive(false);
        right.SetActive(false);
        left.SetActive(false);
        upLeft.SetActive(false);
        upRight.SetActive(false);
        downLeft.SetActive(false);
        downRight.SetActive(false);       

        label.gameObject.SetActive(false);
    }

	public int GetWidth()
	{
		return GRID_WIDTH;
	}

	public int GetHeight()
	{
		return GRID_HEIGHT;
	}

    public DefChapter.BattlePathData GetPathData()
    {
        return pathData;
    }

    public void ShowBg()
    {
        // That one picture name is shown through bgEffect instead of a sprite, and the bg sprite
        // is left in whatever state it had.
        if (pathData.picName == "yunzhangai")
        {
            bgEffect.SetActive(true);
        }
        else
        {
            bgEffect.SetActive(false);
            bg.gameObject.SetActive(true);
            bg.spriteName = pathData.picName;
        }
    }

    public void ShowTypeBg()
    {
        typeBg.gameObject.SetActive(true);
    }

    public void HideTypeBg()
    {
        typeBg.gameObject.SetActive(false);
    }

    public void ChangeTypeBgColorRed()
    {
        // Deactivating and then reactivating makes an already-active effect go through disable and
        // enable again instead of staying as it was.
        showEffect.SetActive(false);
        showEffect.SetActive(true);
    }

    public void ChangeTypeBg(string _spriteName)
    {
        // Resets the tint before changing the sprite; visibility is unchanged, so ShowTypeBg is
        // still needed to show it.
        typeBg.color = Color.white;
        typeBg.spriteName = _spriteName;
    }
}
