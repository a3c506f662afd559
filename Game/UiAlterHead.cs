/*
 * Builds and runs a head-icon picker laid out on a 4-column grid. _init makes one cell per texture
 * in the "head" image list, in that list's order: icons the character owns come first and all
 * others after them. SetInfo builds the grid once, highlights the cell that matches the
 * character's current head icon, and gives unowned cells a gray shader. NewGetIconSetInfo destroys
 * the grid so that SetInfo rebuilds it. Clicking a cell stores it in objIconCurSelect and sets
 * iconIsGet, and the confirm handler reads both to either send the change or show a tip. Each
 * cell's name is the icon id as text, and the click, highlight and confirm code all parse it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiAlterHead : MonoBehaviour
{
    /// <summary>
    /// 头像每个格子的大小
    /// </summary>
    private const float cellSize = 120f;
    /// <summary>
    /// 头像每行多少个
    /// </summary>
    private const int colCount = 4;
    /// <summary>
    /// 第一个格子的位置
    /// </summary>
    private Vector3 firstPos = new Vector3(-185f, 140f, 0);
	
	//------------------
	
    /// <summary>
    /// 获取新头像时显示的特效图片
    /// </summary>
    public GameObject EffectGetNewIcon;
    /// <summary>
    /// 头像获取条件
    /// </summary>
    public UILabel labGetCondition;
    /// <summary>
    /// 头像说明文本
    /// </summary>
    public UILabel labIconExplain;
    /// <summary>
    /// 头像Parent
    /// </summary>
    public GameObject iconHeadParent;
    /// <summary>
    /// 确认更换头像按钮
    /// </summary>
    public UIEventListener btnConfirm;
    /// <summary>
    /// 头像预制体
    /// </summary>
    public GameObject ObjIcon;
    /// <summary>
    /// 所有头像对象
    /// </summary>
    private GameObject[] iconAllHeadArray;
    /// <summary>
    /// 记录当前选中的头像
    /// </summary>
    private GameObject objIconCurSelect;
    /// <summary>
    /// 该头像能否使用标志
    /// </summary>
    private bool iconIsGet;
	
    /// <summary>
    /// 初始化头像
    /// </summary>
    private void _init()
    {
        // Cells are gathered here and become iconAllHeadArray, the array every other method
        // iterates.
        List<GameObject> listIconGameObject = new List<GameObject>();
        List<int> listAll = new List<int>(Main.data.character.iconList);
        List<int> newGetIconList = new List<int>();
        // NEW_GET_ICON is read as a comma-separated id list; empty entries from an empty string or
        // a trailing comma are skipped, and int.Parse throws on any non-numeric entry.
        string[] newGetIcon = PlayerPrefs.GetString("NEW_GET_ICON").Split(',');
        for (int i = 0; i < newGetIcon.Length; i++)
        {
            if (!string.IsNullOrEmpty(newGetIcon[i]))
            {
                int iconId = int.Parse(newGetIcon[i]);
                // Only ids the character owns are moved, so saved ids that are not in iconList are
                // ignored.
                if (listAll.Contains(iconId))
                {
                    listAll.Remove(iconId);
                    newGetIconList.Add(iconId);
                }
            }
        }
        //将新获得的头像放在后面
        listAll.AddRange(newGetIconList);
        // count is the running cell index shared by both loops, so unowned cells continue the grid
        // after the owned ones; index 5 gives grid row 5/4 = 1 and column 5%4 = 1.
        int count = 0;
        List<Texture> listOtherHeadIcon = new List<Texture>();
        //从动态图集中读取头像
        Texture[] headIconArray = Main.netResource.GetImageList("head").ToArray();
        // The ownership check parses each texture name as an int, so every texture in the "head"
        // list must have a numeric name.
        for (int j = 0; j < headIconArray.Length; j++)
        {
            //可获得的头像
            if (listAll.Contains(int.Parse(headIconArray[j].name)))
            {
                // The prefab's first child later serves as the selection highlight, and its
                // UITexture child is the object that receives clicks.
                GameObject obj = NGUITools.AddChild(iconHeadParent, ObjIcon);
                obj.SetActive(true);
                //设置图片的名字
                obj.name = headIconArray[j].name;
                //设置该头像的位置
                _setIconPos(count / colCount, count % colCount, obj);
                UITexture tex = obj.GetComponentInChildren<UITexture>();
                tex.mainTexture = headIconArray[j];
                listIconGameObject.Add(obj);
                //加点击事件
                (UIEventListener.Get(tex.gameObject)).onClick = _iconClick;
                Main.monoTool.AddBtnSound(tex.gameObject, "Sound/ButtonDown");
                count++;
            }
            //其他头像
            else
            {
                listOtherHeadIcon.Add(headIconArray[j]);
            }
        }

        //将不可获得的头像排列在后面
        for (int j = 0, maxj = listOtherHeadIcon.Count; j < maxj; j++)
        {
            GameObject obj = NGUITools.AddChild(iconHeadParent, ObjIcon);
            obj.SetActive(true);
            //设置图片的名字
            obj.name = listOtherHeadIcon[j].name;
            //设置该头像的位置
            _setIconPos(count / colCount, count % colCount, obj);
            UITexture tex = obj.GetComponentInChildren<UITexture>();
            tex.mainTexture = listOtherHeadIcon[j];
            //加点击事件
            (UIEventListener.Get(tex.gameObject)).onClick = _iconClick;
            Main.monoTool.AddBtnSound(tex.gameObject, "Sound/ButtonDown");
            listIconGameObject.Add(obj);
            count++;
        }
		
        // SetInfo treats a null or empty array as not yet built.
        iconAllHeadArray = listIconGameObject.ToArray();
    }

    /// <summary>
    /// 设置头像的pos
    /// </summary>
    /// <param name="col">第几行</param>
    /// <param name="row">第几列</param>
    /// <param name="obj">头像对象</param>
    private void _setIconPos(int col, int row, GameObject obj)
    {
        // The first argument is the grid row and moves y down, and the second is the column and
        // moves x right; arguments (1,1) give (120-185, -120+140) = (-65, 20).
        obj.transform.localPosition = new Vector3(row * cellSize + firstPos.x, -col * cellSize + firstPos.y, 0);
    }
	
    /// <summary>
    /// 头像单击
    /// </summary>
    /// <param name="obj"></param>
    private void _iconClick(GameObject obj)
    {
        // Turns off every cell's highlight (child 0) before turning on the clicked one, so only
        // one cell is highlighted at a time.
        for (int i = 0, max = iconAllHeadArray.Length; i < max; i++)
        {
            iconAllHeadArray[i].transform.GetChild(0).gameObject.SetActive(false);
        }
        Main.sound.PlayBtnAudio();
        // obj is the UITexture child, so its parent is the cell, and the parent's name is the icon
        // id passed on.
        obj.transform.parent.GetChild(0).gameObject.SetActive(true);
        //记录当前选中的道具
        objIconCurSelect = obj;
        _showIconInfo(obj.transform.parent.name);
    }
	
    /// <summary>
    /// 头像信息
    /// </summary>
    /// <param name="iconName"></param>
    private void _showIconInfo(string iconName)
    {
        List<int> iconList = new List<int>(Main.data.character.iconList);
        // Looked up from the cell's name string; iconInfo supplies the explanation text in both
        // branches.
        DefPlayerModel.IconInfo iconInfo = Main.config.playerModel.GetIconInfoByName(iconName);
        // Ownership sets both the condition label and iconIsGet, which the confirm button checks:
        // language entry 0 is shown for owned icons, and the icon's own condition text for the
        // rest.
        if (iconList.Contains(int.Parse(iconName)))
        {
            iconIsGet = true;
            //存储获取条件（已获得）
            labGetCondition.text = Main.config.language.GetInfoByIndex(0);
        }
        else
        {
            iconIsGet = false;
            //存储获取条件
            labGetCondition.text = iconInfo.GetCondition;
        }
        //存储该头像说明
        labIconExplain.text = iconInfo.GetExplain;
    }

    /// <summary>
    /// Opens the panel, builds the grid on first use, then syncs the highlight and the gray shader
    /// with the current character data.
    /// </summary>
    public void SetInfo()
    {
        this.gameObject.SetActive(true);
        if (iconAllHeadArray == null || iconAllHeadArray.Length == 0)
            _init();
        List<int> iconList = new List<int>(Main.data.character.iconList);
        for (int i = 0; i < iconAllHeadArray.Length; i++)
        {
            //选中当前头像
            if (iconAllHeadArray[i].name == Main.data.character.headicon)
            {
                // Stores the UITexture object, the same kind of object _iconClick records, because
                // confirm reads UITexture directly from objIconCurSelect.
                objIconCurSelect = iconAllHeadArray[i].GetComponentInChildren<UITexture>().gameObject;
                iconAllHeadArray[i].transform.GetChild(0).gameObject.SetActive(true);
                _showIconInfo(Main.data.character.headicon);
            }
            else
            {
                iconAllHeadArray[i].transform.GetChild(0).gameObject.SetActive(false);

            }

            // This step only switches cells to gray and never restores a normal shader;
            // NewGetIconSetInfo rebuilds the cells so that newly owned icons lose the gray.
            if (!iconList.Contains(int.Parse(iconAllHeadArray[i].name)))
            {
                iconAllHeadArray[i].GetComponentInChildren<UITexture>().shader = Shader.Find("Unlit/GrayShader");
            }
        }
        //刚打开界面时将头像默认为已获得
        iconIsGet = true;
    }

    /// <summary>
    /// 更换头像关闭再打开需要
    /// </summary>
    public void NewGetIconSetInfo()
    {
        this.gameObject.SetActive(true);
        // Destroys every cell and clears the array so that SetInfo's empty check runs _init again
        // with fresh ownership data.
        if (iconAllHeadArray != null)
        {
            for (int i = 0; i < iconAllHeadArray.Length; i++)
            {
                NGUITools.Destroy(iconAllHeadArray[i]);
            }
            iconAllHeadArray = null;
        }
        SetInfo();
    }

    private void Start()
    {
        // The confirm handler is wired once here; the click handlers for each cell are set in
        // _init.
        btnConfirm.onClick = _alterIconConfirm;
    }

    /// <summary>
    /// 修改头像
    /// </summary>
    /// <param name="obj"></param>
    private void _alterIconConfirm(GameObject obj)
    {
        //确认时判断是否达到获取条件
        if (iconIsGet)
        {
            // objIconCurSelect holds the UITexture object, and its texture name is the icon id.
            Texture newIconTex = objIconCurSelect.GetComponent<UITexture>().mainTexture;
            //判断头像是否发生变化
            if (newIconTex.name != Main.data.character.headicon)
            {
                // Updates the personal info panel and sends the server command, then copies the
                // new id into local data so that later comparisons and the top bar use it.
                Main.scene.ui.PersonalInfo.AlterIcon(newIconTex);
                int iconId = int.Parse(newIconTex.name);
                Main.cmd.character.ModifyHeadIcon(iconId);
                //同步存储的头像ID
                Main.data.character.headicon = iconId.ToString();
                //更新顶部栏
                Main.scene.ui.topBar.SetHeadIcon();
            }
        }
        //弹出获取头像规则
        else
        {
            // Unowned icons show language entry 30166 in an alert instead of changing anything.
            string tipStr = Main.config.language.GetInfoByIndex(30166);
            Main.tips.AlertTip(tipStr, null, "提示");
        }
        // The panel closes in either branch.
        this.gameObject.SetActive(false);
    }
	
    /// <summary>
    /// 获取到新图标后 提示
    /// </summary>
    /// <param name="iconName"></param>
    public void GetNewIcon(string iconName)
    {
        // iconName is a comma-separated list of ids, compared as strings against the cell names.
        string[] newGetIcon = iconName.Split(',');
        //高亮每行显示数量
        int count = 4;
        //需要滑动的高亮数量
        int slideCount = 0;
        //图片序列
        int randomCount = 0;
        // randomCount tracks the cell index, and a matching cell sets slideCount to its row; cell
        // 9 gives row 9/4 = 2.
        for (int i = 0, max = iconAllHeadArray.Length; i < max; i++)
        {
            for (int j = 0; j < newGetIcon.Length; j++)
            {
                if (iconAllHeadArray[i].name == newGetIcon[j])
                {
                    // Each matching cell gets its own copy of the effect object, placed at that
                    // cell's position under the effect's parent.
                    GameObject skillItem = NGUITools.AddChild(EffectGetNewIcon.transform.parent.gameObject, EffectGetNewIcon);
                    skillItem.transform.localPosition = iconAllHeadArray[i].transform.localPosition;
                    skillItem.SetActive(true);
                    slideCount = randomCount / colCount;
                }
            }

            //超出需要滑动
            if (slideCount > count)
            {
                // Once slideCount exceeds count (4), a SpringPanel on iconHeadParent is reused, or
                // added if missing, and enabled toward the computed target.
                SpringPanel sp = iconHeadParent.GetComponent<SpringPanel>();
                if (sp == null)
                {
                    sp = iconHeadParent.AddComponent<SpringPanel>();
                }
                //滑动到当前行
                sp.target = new Vector3(0, cellSize * slideCount - count, 0);
                sp.enabled = true;
            }
            randomCount++;
        }
    }
}
