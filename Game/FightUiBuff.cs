/*
 * Draws buff icons for the player and the NPC from the fight data arrays, and toggles a text tip
 * panel for each side. Only buffs whose config icoType is 1 produce icons or tip lines. UpdateUi
 * destroys every icon and rebuilds both grids. A click on a side's icon area or on its open tip
 * panel goes through CreateBuffTip, which rebuilds the tip when it is hidden and hides it when it
 * is shown. Both icons and tips read Main.scene.fight.data, even though sides are named with the
 * PVEDef controller enum.
 */
using UnityEngine;
using System.Collections.Generic;
using VALBEZA;

public class FightUiBuff : MonoBehaviour
{
    //buff组
    private const float PLAYER_BUFF_X = 13;
    private const float PLAYER_BUFF_Y = 16;
    private const float NPC_BUFF_X = -13;
    private const float NPC_BUFF_Y = -17;
    private const float SPACE = 5;
    /// <summary>
    /// NUM is the number of icons per row. The player grid grows right and up from (13,16), and the
    /// NPC grid grows left and down from (-13,-17).
    /// </summary>
    private const int NUM = 3;

    //buffTip组
    private const int PLAYER_BUFF_TIP_X = 14;
    private const int PLAYER_BUFF_TIP_Y = 33;
    private const int NPC_BUFF_TIP_X = -375;
    private const int NPC_BUFF_TIP_Y = -33;
    /// <summary>
    /// Base height of a tip background; each shown buff line adds 24 to it.
    /// </summary>
    private const int BUFF_TIP_HEIGHT = 40;

    public Transform myBuffBg;
    public Transform npcBuffBg;
    public UIEventListener playerListener;
    public UIEventListener npcListener;

    public UISprite myBuffTipBg;
    public UISprite npcBuffTipBg;
    public UIEventListener myBuffTipListener;
    public UIEventListener npcBuffTipListener;
    /// <summary>
    /// Holds the icons of both sides, so one ClearBuffIco removes them all.
    /// </summary>
    private List<GameObject> buffIcoList = new List<GameObject>();
    private List<GameObject> playerTipList = new List<GameObject>();
    private List<GameObject> npcTipList = new List<GameObject>();

    private void Awake()
    {
        // Clicks on the icon area and on the tip background call the same toggle, so clicking an
        // open tip closes it.
        playerListener.onClick = PlayerClick;
        npcListener.onClick = NpcClick;
        myBuffTipListener.onClick = PlayerTipClick;
        npcBuffTipListener.onClick = NpcTipClick;
    }

    private void Start ()
    {
        
    }

    #region 界面逻辑，从代码层面定义tiggle方法

    private void PlayerClick(GameObject _obj)
    {
        CreateBuffTip(PVEDef.Controller.PLAYER);
    }

    private void NpcClick(GameObject _obj)
    {
        CreateBuffTip(PVEDef.Controller.NPC);
    }

    private void PlayerTipClick(GameObject _obj)
    {
        CreateBuffTip(PVEDef.Controller.PLAYER);
    }

    private void NpcTipClick(GameObject _obj)
    {
        CreateBuffTip(PVEDef.Controller.NPC);
    }

    #endregion

    public void InitUi()
    {
        InitBuffIco();
    }

    public void UpdateUi()
    {
        ClearBuffIco();
        InitBuffIco();
    }

    #region BuffIconActions

    private void ClearBuffIco()
    {
        for (int i = 0; i < buffIcoList.Count; i++)
        {
            Object.Destroy(buffIcoList[i]);
        }
        // Clearing after the destroy loop stops later rebuilds from touching destroyed objects.
        buffIcoList.Clear();
    }

    /// <summary>
    /// Without the "BuffIco" prefab nothing is drawn. A null array for one side skips only that
    /// side.
    /// </summary>
    private void InitBuffIco()
    {
        GameObject goBuffPrefab = Main.netResource.GetPrefab("BuffIco");
        if (goBuffPrefab != null)
        {
            GamingBuff[] buffList = null;
            int num = 0;
            buffList = Main.scene.fight.data.myBuffArray;
            float x = PLAYER_BUFF_X;
            float y = PLAYER_BUFF_Y;
            if (buffList != null)
            {
                for (int i = 0; i < buffList.Length; i++)
                {
                    DefBuff.BuffData buffData = Main.config.buff.GetBuffData(buffList[i].buffId);
                    if (buffData.icoType == 1)
                    {
                        GameObject obj = Main.monoTool.InstantiateObj(goBuffPrefab);
                        obj.transform.parent = myBuffBg;
                        obj.transform.localScale = new Vector3(1, 1, 1);
                        obj.transform.localPosition = new Vector3(x, y, 0);
                        UITexture uiTexture = obj.GetComponent<UITexture>();
                        num++;
                        // The icon is placed before the counter moves, so this step picks the next
                        // slot. Example with width 30: icons land at x=13, 48, 83; after the third
                        // icon x resets to 13 and y rises by height+5.
                        if (num == NUM)
                        {
                            x = PLAYER_BUFF_X;
                            y += uiTexture.height + SPACE;
                            num = 0;
                        }
                        else
                        {
                            x += uiTexture.width + SPACE;
                        }
                        Texture texture= Main.netResource.GetImageFromAB(buffData.icoID);
                        uiTexture.mainTexture = texture;
                        //显示buff表中剩余回合数
                        if (buffList[i].turn != 127)
                        {
                            UILabel label = obj.transform.FindChild("Label").GetComponent<UILabel>();
                            label.text = buffList[i].turn.ToString();
                        }

                        buffIcoList.Add(obj);
                    }
                }

            }
            // The NPC grid reuses the counters, reset to its own origin. It mirrors the player
            // grid by subtracting instead of adding.
            buffList = Main.scene.fight.data.npcBuffArray;
            x = NPC_BUFF_X;
            y = NPC_BUFF_Y;
            num = 0;
            if (buffList != null)
            {
                for (int i = 0; i < buffList.Length; i++)
                {
                    DefBuff.BuffData buffData = Main.config.buff.GetBuffData(buffList[i].buffId);
                    if (buffData.icoType == 1)
                    {
                        GameObject obj = Main.monoTool.InstantiateObj(goBuffPrefab);

                        obj.transform.parent = npcBuffBg;
                        obj.transform.localScale = new Vector3(1, 1, 1);
                        obj.transform.localPosition = new Vector3(x, y, 0);
                        UITexture uiTexture = obj.GetComponent<UITexture>();
                        num++;
                        if (num == NUM)
                        {
                            x = NPC_BUFF_X;
                            y -= uiTexture.height + SPACE;
                            num = 0;
                        }
                        else
                        {
                            x -= uiTexture.width + SPACE;
                        }

                        Texture texture = Main.netResource.GetImageFromAB(buffData.icoID);
                        uiTexture.mainTexture = texture;
                        //显示buff表中剩余回合数
                        if (buffList[i].turn != 127)
                        {
                            UILabel label = obj.transform.FindChild("Label").GetComponent<UILabel>();
                            label.text = buffList[i].turn.ToString();
                        }

                        buffIcoList.Add(obj);
                    }
                }
            }
        }
    }

    #endregion

    #region buffTip

    /// <summary>
    /// Each side's shown or hidden state is toggled on its own, so both tips can be open together.
    /// </summary>
    private void CreateBuffTip(PVEDef.Controller _player)
    {
        if (_player == PVEDef.Controller.NPC)
        {
            if (!npcBuffTipBg.gameObject.activeSelf)
            {
                CreateNpcBuffTip();
            }
            else
            {
                npcBuffTipBg.gameObject.SetActive(false);
            }
        }
        else if (_player == PVEDef.Controller.PLAYER)
        {
            if (!myBuffTipBg.gameObject.activeSelf)
            {
                CreatePlayerBuffTip();
            }
            else
            {
                myBuffTipBg.gameObject.SetActive(false);
            }
        }
    }

    private void CreatePlayerBuffTip()
    {
        GameObject goBuffTipItemPrefab = Main.netResource.GetPrefab("BuffTipText");
        GamingBuff[] buffList = Main.scene.fight.data.myBuffArray;

        if (goBuffTipItemPrefab != null && buffList != null)
        {
            // An empty array returns before anything happens, so the panel stays hidden and any
            // old tip lines are kept.
            if (buffList.Length > 0)
            {
                for (int i = 0; i < playerTipList.Count; i++)
                {
                    if (playerTipList[i] != null)
                    {
                        UnityEngine.GameObject.Destroy(playerTipList[i]);
                    }
                }
                playerTipList.Clear();

                myBuffTipBg.gameObject.SetActive(true);
                // The height is reset to the base before lines are added. Example: three shown
                // buffs give 40+3*24=112.
                myBuffTipBg.height = BUFF_TIP_HEIGHT;

                int x = PLAYER_BUFF_TIP_X;
                int y = PLAYER_BUFF_TIP_Y;
                int height = 0;
                bool canShow = false;

                for (int i = 0; i < buffList.Length; i++)
                {
                    DefBuff.BuffData buffData = Main.config.buff.GetBuffData(buffList[i].buffId);
                    if (buffData.icoType == 1)
                    {
                        canShow = true;
                        GameObject obj = Main.monoTool.InstantiateObj(goBuffTipItemPrefab);

                        obj.transform.parent = myBuffTipBg.transform;
                        obj.transform.localScale = new Vector3(1, 1, 1);
                        obj.transform.localPosition = new Vector3(x, y, 0);
                        UILabel label = obj.GetComponent<UILabel>();
                        label.text = (buffData.name + ":  " + buffData.miniDes);

                        playerTipList.Add(obj);
                        // Player lines stack upward from y=33, while NPC lines stack downward from
                        // y=-33.
                        y += 24;
                        height += 24;

                    }
                }
                myBuffTipBg.height += height;
                // When no buff has icoType 1, the panel is hidden again, so the next click tries
                // to build it anew.
                if (!canShow)
                {
                    myBuffTipBg.gameObject.SetActive(false);
                }
            }
        }
    }

    private void CreateNpcBuffTip()
    {
        GameObject goBuffTipItemPrefab = Main.netResource.GetPrefab("BuffTipText");
        GamingBuff[] buffList = Main.scene.fight.data.npcBuffArray;

        if (goBuffTipItemPrefab != null && buffList != null)
        {
            if (buffList.Length > 0)
            {
                for (int i = 0; i < npcTipList.Count; i++)
                {
                    if (npcTipList[i] != null)
                    {
                        UnityEngine.GameObject.Destroy(npcTipList[i]);
                    }
                }
                npcTipList.Clear();

                npcBuffTipBg.gameObject.SetActive(true);
                npcBuffTipBg.height = BUFF_TIP_HEIGHT;

                int x = NPC_BUFF_TIP_X;
                int y = NPC_BUFF_TIP_Y;
                int height = 0;
                bool canShow = false;

                for (int i = 0; i < buffList.Length; i++)
                {
                    DefBuff.BuffData buffData = Main.config.buff.GetBuffData(buffList[i].buffId);
                    if (buffData.icoType == 1)
                    {
                        canShow = true;
                        GameObject obj = Main.monoTool.InstantiateObj(goBuffTipItemPrefab);
                        obj.transform.parent = npcBuffTipBg.transform;
                        obj.transform.localScale = new Vector3(1, 1, 1);
                        obj.transform.localPosition = new Vector3(x, y, 0);
                        UILabel label = obj.GetComponent<UILabel>();
                        label.text = (buffData.name + ":  " + buffData.miniDes);

                        npcTipList.Add(obj);
                        y -= 24;
                        height += 24;
                    }
                }
                npcBuffTipBg.height += height;
                if (!canShow)
                {
                    npcBuffTipBg.gameObject.SetActive(false);
                }
            }
        }
    }
    #endregion
}
