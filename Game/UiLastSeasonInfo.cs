/*
 * Shows the previous season's ranking list, filled page by page from server responses that
 * UiPlayerRank forwards. Page 0 is built at once in SetPlayerInfo. Later pages are requested by
 * StartLoadOther when UiPlayerRank's drag check passes IsCanLoadOther, and each is built half a
 * second later in a coroutine. A page waiting on that coroutine stays in pendingPages, so OnEnable
 * can restart it if deactivation stopped the coroutine. ShowInfo plays an entry animation, and
 * _back returns to the current-season view.
 */
using System.Collections.Generic;
using ProtocolClient;
using UnityEngine;

//上赛季排行
public class UiLastSeasonInfo : MonoBehaviour
{
    private const int MAX_LOAD_COUNT = 150;//最大加载上限,不能修改
    private const int PAGE_SIZE = 30;//每次加载量,同服务器做成统一,不能随意修改
    private const int ITEM_HEIGHT = 80;
    private List<GameObject> rankItem;
    public GameObject rankItemParent;
    public UILabel labSeasonName;
    private UISprite sprBK;
    public GameObject rankItemObj;
    public GameObject objLoading;
    public UIEventListener backListener;
    private int currentLoadCount;
    private int currentLoadPage;
    private GameObject itemObj;
    /// <summary>
    /// Starts at 865, grows as page 0 items are added, and is read once in Start to size the shared
    /// background.
    /// </summary>
    private int heightTemp = 865;
    private List<SC_PlayerFCRanking> pendingPages = new List<SC_PlayerFCRanking>();

    void OnEnable()
    {
        for (int i = 0; i < pendingPages.Count; i++)
        {
            StartCoroutine(_loadOtherPage(pendingPages[i]));
        }
    }

    void Start()
    {
        backListener.onClick = _back;
        Main.monoTool.AddBtnSound(backListener.gameObject, "Sound/ButtonDown");
        sprBK = Main.scene.ui.pagePvp.playerRank.sprite;
        // The background sprite belongs to UiPlayerRank and is resized here; for example, a
        // 30-item page 0 received before Start adds 19 × 80 + 80, giving 865 + 1600 + 300 = 2765.
        sprBK.height = 300 + heightTemp;
    }


    public void ResetRankList()
    {
        currentLoadCount = 0;
        currentLoadPage = 0;
        // Destroys the first child repeatedly until no children remain.
        while (rankItemParent.transform.childCount != 0)
        {
            NGUITools.Destroy(rankItemParent.transform.GetChild(0).gameObject);
        }
    }

    public void ShowInfo()
    {
        gameObject.SetActive(true);
        StartCoroutine(_showEffect());
    }

    private System.Collections.IEnumerator _showEffect()
    {
        int gapSize = 20;
        List<Transform> itemTrans = new List<Transform>();
        for (int i = 0; i < 8; i++)
        {
            Transform tf = null;
            // Only the first eight existing children are animated; each is moved 20 units higher,
            // loses any old tween and is hidden.
            if(rankItemParent.transform.childCount-1>=i)
            {
                tf = rankItemParent.transform.GetChild(i);
            }
            if (tf != null)
            {
                Vector3 pos = tf.localPosition;
                tf.localPosition = new Vector3(pos.x, pos.y + gapSize, pos.z);
                TweenPosition tp = tf.GetComponent<TweenPosition>();
                if(tp!=null)
                {
                    Object.Destroy(tp);
                }
				
				itemTrans.Add(tf);
				
				tf.gameObject.SetActive(false);
            }
        }

        // Shows them again one by one, 0.01 s apart, each tweening 20 units down over 0.1 s back
        // into place.
        for (int i = 0; i < itemTrans.Count; i++)
        {
			yield return new WaitForSeconds(0.01f);
            itemTrans[i].gameObject.SetActive(true);

            TweenPosition tp = itemTrans[i].gameObject.AddComponent<TweenPosition>();
            tp.from = itemTrans[i].localPosition;
            tp.to = new Vector3(tp.from.x, tp.from.y - gapSize, tp.from.z);
            tp.duration = 0.1f;
            tp.enabled = true;
        }
        
		for (int i = 0; i < itemTrans.Count; i++)
        {
			itemTrans[i].gameObject.SetActive(false);
			itemTrans[i].gameObject.SetActive(true);
		}
		
		
		// Re-enables the back button collider that _back turns off, so the button works again only
		// after the entry animation.
		backListener.GetComponent<BoxCollider>().enabled = true;
		
		yield return null;
    }

    void _back(GameObject obj)
    {
        Main.sound.PlayBtnAudio();
        obj.GetComponent<BoxCollider>().enabled = false;
        gameObject.SetActive(false);
        // Hands back to the current-season view, restoring the background height saved when this
        // view was opened and replaying that view's animation.
        UiPlayerRank uiPlayerRank = Main.scene.ui.pagePvp.playerRank;
        uiPlayerRank.objCurrentSeason.SetActive(true);
        uiPlayerRank.SetBKHeight();

        uiPlayerRank.SetEffect();
    }

    public void SetPlayerInfo(SC_PlayerFCRanking buff)
    {
        rankItem = new List<GameObject>();

        if (!string.IsNullOrEmpty(buff.seasonName))
        {
            // seasonName holds a language index as text; int.Parse throws if the text is not
            // numeric.
            int infoIndex = int.Parse(buff.seasonName);
            labSeasonName.text = Main.config.language.GetInfoByIndex(infoIndex);
        }
        else
        {
            labSeasonName.text = string.Empty;
        }
		
		
        if (buff.page==0)
        {
            for (int i = 0, iMax = buff.list.Length; i < iMax; i++)
            {
                itemObj = NGUITools.AddChild(rankItemParent, rankItemObj);
                itemObj.AddComponent<UIEventListener>();
                itemObj.GetComponent<RankItem>().SetInfo(buff.list[i], false);
                itemObj.SetActive(true);
				
                itemObj.transform.localPosition = new Vector3(0, -i * ITEM_HEIGHT, 0);
                rankItem.Add(itemObj);

                // Each page 0 item after index 10 adds one item height, and one more height is
                // added after the loop.
                if (i > 10)
                {
                    heightTemp += ITEM_HEIGHT;
                }
            }
            heightTemp += ITEM_HEIGHT;
        }
        else
        {
            pendingPages.Add(buff);
            StartCoroutine(_loadOtherPage(buff));
        }
        // A deferred page is counted at once, before its items exist, so StartLoadOther works out
        // the next page from every page received.
        currentLoadCount += buff.list.Length;
    }

    private System.Collections.IEnumerator _loadOtherPage(SC_PlayerFCRanking buff)
    {
        yield return new WaitForSeconds(0.5f);
        pendingPages.Remove(buff);
        objLoading.SetActive(false);

        for (int i = 0; i < buff.list.Length; i++)
        {
            itemObj = NGUITools.AddChild(rankItemParent, rankItemObj);
            itemObj.GetComponent<RankItem>().SetInfo(buff.list[i], false);
            itemObj.SetActive(true);
            // Positions come from the page number rather than the child count: item 0 of page 1
            // sits at -2400.
            itemObj.transform.localPosition = new Vector3(0, -(i + (buff.page * PAGE_SIZE))*ITEM_HEIGHT, 0);
            rankItem.Add(itemObj);
            sprBK.height += ITEM_HEIGHT;
        }
        // Each page of n items adds (n − 1) item heights here; together with the 80 that
        // StartLoadOther added, the background grows by n item heights.
        sprBK.height -= ITEM_HEIGHT;
    }

    public bool IsCanLoadOther()
    {
        // Loading stops at 150 entries, and also while the loading indicator from an earlier
        // request is still showing.
        if (currentLoadCount < MAX_LOAD_COUNT && !objLoading.activeInHierarchy)
        {
            return true;
        }
        return false;
    }

    public void StartLoadOther()
    {
        // The integer division happens before rounding, so 30 loaded gives page 1 and 45 loaded
        // also gives 1; a request goes out only when this page differs from the last one asked
        // for.
        int index = Mathf.CeilToInt(currentLoadCount / PAGE_SIZE);
        if (index != currentLoadPage)
        {
            currentLoadPage = index;
            // UiPlayerRank.SetPlayerRankList routes type 2 responses back to SetPlayerInfo.
            Main.cmd.fight.RtGetRanking((sbyte)index, 2, PAGE_SIZE);
            objLoading.SetActive(true);
            // itemObj is the last item built, so at least one item must exist before this runs.
            objLoading.transform.localPosition = new Vector3(0, itemObj.transform.localPosition.y+100, 0);
            sprBK.height += ITEM_HEIGHT;
        }
    }
}
