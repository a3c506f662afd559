/*
 * Runs the PVP ranking panel: the current season list, the player's own rank, the season name and
 * remaining time, and the previous season's top three, while UiLastSeasonInfo holds the full
 * previous-season list. Start requests page 0 of types 1 and 2, and every response comes back
 * through SetPlayerRankList, which branches on buff.type; types 12 and 11 also send new requests.
 * The current list pages the same way as UiLastSeasonInfo: page 0 is built or refreshed at once,
 * and later pages follow a drag that leaves the spring target above zero and are built after half
 * a second, with pendingPages kept across deactivation. Coroutines slide the top entries into
 * place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VALBEZA;
using ProtocolClient;

public class UiPlayerRank : BaseUiPanel
{
    private const int LOAD_MAX_COUNT = 150;//玩家加载最大上限,不可修改
    public const short PAGE_SIZE = 30;//每次加载量,同服务器做成统一,不可修改
    private const int ITEM_HEIGHT = 80;//rankItem高度
    /// <summary>
    /// Local position of rank 1; _userItemEffect lays out the first six items from it.
    /// </summary>
    private readonly Vector3 firstPos = Vector3.zero;//玩家排名第一个item位置
    
    private const int START_HEIGHT = 880;//刚进来排行榜时,排行榜列表背景的高度

    public GameObject ObjShowRankInfo;//排名说明面板
    public UISprite sprRankVar;
    public UILabel labRankVar;
    private List<GameObject> userRankItem;
    public GameObject[] itemLastSeasonUser;
    public GameObject objNotHaveRank;
    public GameObject objHaveRank;
    public UILabel labMyRank;
    public GameObject objLastSeason;
    public GameObject objCurrentSeason;
    public UiLastSeasonInfo lastSeasonInfo;
    public GameObject rankItemParent;
    public GameObject rankItemObj;
    public UISprite sprite;
    public UIScrollView itemSV;
    public GameObject loadObj;

    public UILabel labSeasonName;
    public UILabel labSeasonRemainTime;

    public UILabel[] labLastSeasonUserName;//上赛季前三名玩家
    public UILabel[] labLastSeasonUserScore;
    private int currentLoadCount;
    private int currentLoadPage;
    private GameObject itemObj;
    public UiPlayerInfo playerInfo;
    /// <summary>
    /// Background height saved when the previous-season view opens; SetBKHeight restores it when
    /// that view closes.
    /// </summary>
    private int tempHeight;
    private List<SC_PlayerFCRanking> pendingPages = new List<SC_PlayerFCRanking>();

    /// <summary>
    /// Restarts deferred page builds whose coroutines stopped when the object was deactivated.
    /// </summary>
    void OnEnable()
    {
        base.OnEnable();
        for (int i = 0; i < pendingPages.Count; i++)
        {
            StartCoroutine(_loadOtherPage(pendingPages[i]));
        }
    }
	
    /// <summary>
    /// Created here so that SetPlayerRankList and _loadOtherPage can add to the list from the first
    /// response onward.
    /// </summary>
    void Awake()
    {
        userRankItem = new List<GameObject>();
    }

    public void SetEffect()
    {
        StartCoroutine(_horizontalEffect());
        StartCoroutine(_userItemEffect());
    }


    /// <summary>
    /// Moves each top-three entry 25 units right and drops any old tween, then every 0.05 s tweens
    /// one entry back to x = 0 over 0.1 s.
    /// </summary>
    private System.Collections.IEnumerator _horizontalEffect()
    {
        for (int i = 0; i < itemLastSeasonUser.Length; i++)
        {
            Vector3 pos = itemLastSeasonUser[i].transform.localPosition;
            itemLastSeasonUser[i].transform.localPosition = new Vector3(pos.x + 25, pos.y, pos.z);
            TweenPosition tp = itemLastSeasonUser[i].GetComponent<TweenPosition>();
            if (tp != null)
            {
                Object.Destroy(tp);
            }
        }

        for (int i = 0; i < itemLastSeasonUser.Length; i++)
        {
            yield return new WaitForSeconds(0.05f);
            TweenPosition tp = itemLastSeasonUser[i].AddComponent<TweenPosition>();
            tp.from = itemLastSeasonUser[i].transform.localPosition;
            tp.to = new Vector3(0, tp.from.y, tp.from.z);
            tp.duration = 0.1f;
            tp.enabled = true;
        }
    }
	
    private System.Collections.IEnumerator _userItemEffect()
    {
        int gapSize = 20;
        List<Transform> itemTrans = new List<Transform>();
        // Up to six existing children are put 20 units above their slot (child 2 goes to -140),
        // lose any old tween and are hidden.
        for (int i = 0; i < 6; i++)
        {
            Transform transTemp;
            if (rankItemParent.transform.childCount - 1 < i)
            {
                transTemp = null;
            }
            else
            {
                transTemp = rankItemParent.transform.GetChild(i);
            }

            if (transTemp != null)
            {
                itemTrans.Add(transTemp);
                Vector3 pos = new Vector3(0, firstPos.y - i * ITEM_HEIGHT, 0);
                transTemp.localPosition = new Vector3(pos.x, pos.y + gapSize, pos.z);
                TweenPosition tp = transTemp.GetComponent<TweenPosition>();
                if (tp != null)
                {
                    Object.Destroy(tp);
                }

                transTemp.gameObject.SetActive(false); 
            }
        }


        // Each one is shown and tweened 20 units down over 0.1 s, 0.01 s apart.
        for (int i = 0; i < itemTrans.Count; i++)
        {
            itemTrans[i].gameObject.SetActive(true);

            TweenPosition tp = itemTrans[i].gameObject.AddComponent<TweenPosition>();
            tp.from = itemTrans[i].localPosition;
            tp.to = new Vector3(tp.from.x, tp.from.y - gapSize, tp.from.z);
            tp.duration = 0.1f;
            tp.enabled = true;
			
            yield return new WaitForSeconds(0.01f);
			
        }
		
		for (int i = 0; i < itemTrans.Count; i++)
        {
			itemTrans[i].gameObject.SetActive(false);
			itemTrans[i].gameObject.SetActive(true);
		}
		
		// Re-enables the collider on the first entry of objClick once the animation has run.
		objClick[0].GetComponent<BoxCollider>().enabled = true;
		
		yield return null;
    }
	
	
    void Start ()
    {
        base.Start();
        itemSV.onDragFinished = _dragFinished;
        CmdFight cmdFight = Main.cmd.fight;
        // Requests page 0 of the current list (type 1) and of the previous season (type 2); the
        // responses arrive in SetPlayerRankList.
        cmdFight.RtGetRanking(0, 1, PAGE_SIZE);
        cmdFight.RtGetRanking(0, 2, PAGE_SIZE);
    }

    public void ResetRankList()
    {
        currentLoadCount = 0;
        currentLoadPage = 0;
        // Springs the list back to the top and plays the entry animation when it gets there, then
        // asks for page 0 again with a size equal to the number of items already built, which the
        // reuse path in SetPlayerRankList indexes into.
        SpringPanel sp = itemSV.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = itemSV.gameObject.AddComponent<SpringPanel>();
        }
        sp.target = Vector3.zero;
        sp.strength = 8;
        sp.enabled = true;
        sp.onFinished = _rankItemEffect;
        Main.cmd.fight.RtGetRanking(0, 1, (short)rankItemParent.transform.childCount);
    }

    private void _rankItemEffect()
    {
        StartCoroutine(_userItemEffect());
    }

    //重置排行榜
    public void ResetSession()
    {
        // Clears the previous-season list and requests its page 0 again.
        CmdFight cmd = Main.cmd.fight;
        lastSeasonInfo.ResetRankList();
        cmd.RtGetRanking(0, 2, PAGE_SIZE);
    }

    public override void ClickEvent(GameObject obj)
    {
        if (Input.touchCount < 2)
        {
            playBtnSound();
            switch (obj.name)
            {
                case "btnRankInfo":
                    ObjShowRankInfo.gameObject.SetActive(true);
                    break;
                case "btnSeeInfo":
                    // Scrolls back to the top and saves the background height before the
                    // previous-season view changes it.
                    SpringPanel sp = itemSV.GetComponent<SpringPanel>();
                    if (sp == null)
                    {
                        sp = itemSV.gameObject.AddComponent<SpringPanel>();
                    }
                    sp.target = Vector3.zero;
                    sp.enabled = true;
                    tempHeight = sprite.height;
                    lastSeasonInfo.ShowInfo();
                    objCurrentSeason.SetActive(false);
                    break;
                case "BtnClose":
                    gameObject.SetActive(false);
                    break;
            }
        }
    }

    private PlayerFCRanking _getMyRankInfo(PlayerFCRanking[] selfList)
    {
        // Searches selfList in order for the character's id; returns null when the player is not
        // listed.
        for (int i = 0; i < selfList.Length; i++)
        {
            if (selfList[i].playerId == Main.data.character.ID)
            {
                return selfList[i];
            }
        }
        return null;
    }

    public string GetMatchName()
    {
        return labSeasonName.text;
    }

    //设置赛季信息
    private void _setSeasonInfo(SC_PlayerFCRanking buff)
    {
        //设置自己的排名
        _setSelfRank(buff);
        //设置赛季信息

        if (!string.IsNullOrEmpty(buff.seasonName))
        {
            // seasonName carries a language index as text; int.Parse throws if the text is not
            // numeric.
            int infoIndex = int.Parse(buff.seasonName);
            string name = Main.config.language.GetInfoByIndex(infoIndex);
            labSeasonName.text = name;
        }
        else
        {
            Debug.LogError("赛季名字为空");
        }

        // seasonRemainTime is cast to whole seconds before formatting.
        string remainTime = SystemTools.GetFormatTime((int)buff.seasonRemainTime, true);
        labSeasonRemainTime.text = string.Format("[b]{0}[-]", remainTime);

        Main.cmd.fight.GetPvpInfo();
    }

    /// <summary>
    /// 设置自己的排名
    /// </summary>
    /// <param name="buff"></param>
    private void _setSelfRank(SC_PlayerFCRanking buff)
    {
        //设置自己的排名
        PlayerFCRanking playerInfo = _getMyRankInfo(buff.selfList);

        if (playerInfo != null)
        {
            objHaveRank.SetActive(true);
            objNotHaveRank.SetActive(false);
            labMyRank.text = playerInfo.rank.ToString();
            // A lower rank number is better, so a negative change is a rise: rank 5 after 8 gives
            // -3, shown as 3 with the green sheng sprite. A positive change shows the red jiang
            // sprite, and zero hides the arrow.
            int changeRank = playerInfo.rank - playerInfo.lastRank;

            if (changeRank < 0)
            {
                labRankVar.text = Mathf.Abs(changeRank).ToString();
                sprRankVar.spriteName = "sheng";
                labRankVar.color = Color.green;
            }
            else if (changeRank > 0)
            {
                labRankVar.text = Mathf.Abs(changeRank).ToString();
                sprRankVar.spriteName = "jiang";
                labRankVar.color = Color.red;
            }
            else
            {
                sprRankVar.gameObject.SetActive(false);
            }
        }
        else
        {
            // The player is not on the list, so the label joins the configured rank limit with
            // language text 30090.
            string name = Main.config.language.GetInfoByIndex(30090);
            objNotHaveRank.GetComponent<UILabel>().text = Main.config.global.totalRankMax + name;
            objHaveRank.SetActive(false);
            objNotHaveRank.SetActive(true);
        }
    }

    /// <summary>
    /// 设置上赛季排名
    /// </summary>
    /// <param name="buff"></param>
    private void _setLastSeasonInfo(SC_PlayerFCRanking buff)
    {
        if(buff.list.Length!=0)
        {
            // Fills at most three rows, each written as the rank, a dot and the name.
            for (int i = 0, iMax = Mathf.Min(3, buff.list.Length); i < iMax; i++)
            {
                labLastSeasonUserName[i].text = string.Format("{0}.   {1}", i + 1, buff.list[i].name);
                labLastSeasonUserScore[i].text = buff.list[i].pvpPoint.ToString();
            }
        }
    }

    public void SetBKHeight()
    {
        sprite.height = tempHeight;
    }

	//设置玩家排行榜列表
    public void SetPlayerRankList(SC_PlayerFCRanking buff)
    {
        // Type 12 refreshes the season info and restarts the previous-season list. Type 11
        // refreshes the player's own rank and reloads the current list. Type 2 belongs to the
        // previous season. Any other type, including the type 1 requests sent here, is a page of
        // the current list.
        if (buff.type == 12)
        {
            _setSeasonInfo(buff);
            ResetSession();
        }
        else if (buff.type == 11)
        {
            _setSelfRank(buff);
            ResetRankList();
        }
        else if (buff.type == 2)
        {
            // The top-three labels update only while the current-season view is visible.
            if(objCurrentSeason.activeSelf)
            {
                _setLastSeasonInfo(buff);
            }

            lastSeasonInfo.SetPlayerInfo(buff);
        }
        else
        {
            if (buff.page == 0)
            {
                _setSeasonInfo(buff);

                // When items already exist, page 0 only rewrites them in place; userRankItem is
                // indexed by list position, so the page must not hold more entries than were
                // built, which is the size ResetRankList requests.
                if(rankItemParent.transform.childCount != 0)
                {
                    for (int i = 0, iMax = buff.list.Length; i < iMax; i++)
                    {
                        itemObj = userRankItem[i]; 
                        itemObj.GetComponent<RankItem>().SetInfo(buff.list[i], true);
                        // In this path only items after index 5 are set active here;
                        // _userItemEffect shows the first six.
                        if(i > 5)
                        {
                            itemObj.SetActive(true);
                        }
                    }
                }
                else
                {
                    for (int i = 0, iMax = buff.list.Length; i < iMax; i++)
                    {
                        itemObj = NGUITools.AddChild(rankItemParent, rankItemObj);
                        itemObj.GetComponent<RankItem>().SetInfo(buff.list[i], true);
                        itemObj.SetActive(true);
                        itemObj.transform.localPosition = new Vector3(0, -i * ITEM_HEIGHT, 0);
                        // Each item after the first six adds one item height to the background,
                        // and 150 more is added after the loop; 30 items, for example, add 24 × 80
                        // + 150 = 2070.
                        if(i > 5)
                        {
                            sprite.height += ITEM_HEIGHT;
                            itemObj.SetActive(true);
                        }
                        userRankItem.Add(itemObj);
                        
                    }
                    sprite.height += LOAD_MAX_COUNT;
                }

            }
            else
            {
                pendingPages.Add(buff);
                StartCoroutine(_loadOtherPage(buff));
            }
            // A deferred page is counted at once, so the next page index already includes it.
            currentLoadCount += buff.list.Length;
        }
    }

    private System.Collections.IEnumerator _loadOtherPage(SC_PlayerFCRanking buff)
    {
        yield return new WaitForSeconds(0.5f);
        pendingPages.Remove(buff);
        loadObj.SetActive(false);

        for (int i = 0; i < buff.list.Length; i++)
        {
            itemObj = NGUITools.AddChild(rankItemParent, rankItemObj);
            itemObj.AddComponent<UIEventListener>();
            itemObj.GetComponent<RankItem>().SetInfo(buff.list[i], true);
            // Placed by page number: item 5 of page 2 sits at -(5 + 60) × 80 = -5200.
            itemObj.transform.localPosition = new Vector3(0, -(i + (buff.page * PAGE_SIZE))*ITEM_HEIGHT, 0);
            itemObj.SetActive(true);
            userRankItem.Add(itemObj);
            sprite.height += ITEM_HEIGHT;
        }
        // Each page of n items adds (n − 1) item heights here, on top of the 100 added when the
        // request went out.
        sprite.height -= ITEM_HEIGHT;
    }

    private void _dragFinished()
    {
        SpringPanel sp = itemSV.GetComponent<SpringPanel>();
        if (sp != null)
        {
            if (objLastSeason.activeInHierarchy)
            {
                // While the previous-season view is active, paging is handed to UiLastSeasonInfo.
                if (lastSeasonInfo.IsCanLoadOther() && sp.target.y > 0 && sp.enabled)
                {
                    lastSeasonInfo.StartLoadOther();
                }
            }
            else
            {
                // Loads only when the spring is enabled with a target above zero, no load is
                // showing and fewer than 150 entries exist.
                if (sp.enabled && !loadObj.activeInHierarchy && currentLoadCount < LOAD_MAX_COUNT && sp.target.y > 0)
                {
                    // The integer division happens before rounding, so 60 loaded gives page 2; if
                    // the page index has not changed, nothing is sent.
                    int index = Mathf.CeilToInt(currentLoadCount / PAGE_SIZE);
                    if (index != currentLoadPage)
                    {
                        currentLoadPage = index;
                        Main.cmd.fight.RtGetRanking((sbyte)index, 1, PAGE_SIZE);
                        // Places the loading indicator 170 units below the last item built and
                        // grows the background by 100 to make room for it.
                        loadObj.transform.localPosition = new Vector3(0, itemObj.transform.localPosition.y - 170, 0);
                        loadObj.SetActive(true);
                        sprite.height += 100;
                    }
                }
            }
        }
    }
}
