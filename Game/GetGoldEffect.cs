/*
 * Plays a gold-reward animation: each activation spawns randomly sized and rotated coin copies,
 * shows a start effect, then flies the coins one by one toward a target icon while a label counts
 * up to the player's gold. SetGoldCount supplies the amount and a close callback, and sets the
 * label to the pre-reward total and the per-tick step. The first coin to land starts the count-up
 * and a shake on the target. The last coin destroys all coins, restores the target, shows the end
 * effect and schedules a fade-out. After the fade the panel calls the callback and deactivates
 * itself, so the next activation starts over.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class GetGoldEffect : MonoBehaviour {

    public UILabel labGoldCount;
    public UISprite SprBg;
    public GameObject ObjGetStartEffect; // 领取金币开始动画
    public GameObject ObjGetEndEffect; // 日常奖励领取金币结束动画
    public GameObject ObjTargetPos; // 领取金币更新位置

    [Range(5, 10)]
    public int objGoldCount; // 表现金币的数量
    
    [Range(0.1f,1f)]
    public float nextRandomTime; // 两次金币显示的时间间隔

    public GameObject ObjGold; // 需要显示的金币对象
    private List<GameObject> ObjGoldList; // 实例化的金币列表

    private Vector3 goldStartPos;
    private int perAddCount;

    public delegate void GoldEffectOver();

    // 金币动效播放完毕事件
    private event GoldEffectOver goldEffectOver;

    // 初始化金币信息
    private void _initGoldInfo() {
        ObjGoldList = new List<GameObject>();
        for (int i = 0; i < objGoldCount; i++) {
            GameObject go = NGUITools.AddChild(gameObject, ObjGold);
            go.transform.localPosition = ObjGold.transform.localPosition;
            // Each coin is scaled to between 0.6 and 1.4 times the template and given a
            // whole-degree z rotation; TweenScale later brings it back to scale 1 during its
            // flight.
            float rand = Random.Range(0.6f, 1.4f);
            go.transform.localScale = rand * Vector3.one;
            go.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));
            ObjGoldList.Add(go);
        }
    }

    // 播放动画
    IEnumerator _startPlayAnimation() {
        yield return new WaitForSeconds(0.005f); // 先让实例化的物体的位置更新，然后再设成false进行隐藏
        ObjGetStartEffect.SetActive(true); // 开始领取动画
        yield return new WaitForSeconds(0.5f); // 等待领取开始动画播放完毕后再继续播放

        Vector3 toPos = NGUIMath.WorldToLocalPoint(ObjTargetPos.transform.position, UICamera.mainCamera, UICamera.mainCamera, ObjGold.transform);
        for (int i = 0, length = ObjGoldList.Count; i < length; i++) {
            TweenScale ts = ObjGoldList[i].AddComponent<TweenScale>();
            ts.from = ObjGoldList[i].transform.localScale;
            ts.to = Vector3.one;
            ts.duration = 0.4f;
            ts.enabled = true;

            EffectFly ef = ObjGoldList[i].AddComponent<EffectFly>();
            ObjGoldList[i].SetActive(true);
            // NGUI calls _moveFinished by name with these two parameters when the flight
            // completes; the index tells it whether this was the first or the last coin.
            EventDelegate ev = new EventDelegate(this, "_moveFinished");
            ev.parameters[0] = new EventDelegate.Parameter(ObjGoldList[i]);
            ev.parameters[1] = new EventDelegate.Parameter(i);
            ef.MoveStart(ObjGoldList[i].transform.localPosition, toPos, 0.2f, ev, false); // 开始播放金币飞行动画

            yield return new WaitForSeconds(Random.Range(0.1f, nextRandomTime)); // 每个生成的金币之间的播放间隔时间都不一样
        }
    }

    // 每次递增text显示的数字
    private void _setGoldCount() {
        // Counts up from the label's own text, so SetGoldCount must have put a number there first.
        // Example: label 100, bag 150, step 4 gives 104, 108 … 148, 152; the next tick sees 152 >
        // 150, writes 150 and stops rescheduling.
        int curGoldCount = int.Parse(labGoldCount.text);
        if (curGoldCount > Main.data.bag.GetGoldCount()) { // 防止文字显示的数值超过当前玩家拥有的金币数量
            labGoldCount.text = Main.data.bag.GetGoldCount().ToString();
        } else {
            labGoldCount.text = (curGoldCount + perAddCount).ToString();
            Invoke("_setGoldCount", 0.05f); // 每0.05秒增加perAddCount的值
        }
    }

    // 金币飞行动画结束后显示回调
    private void _moveFinished(GameObject obj, int index) {
        obj.SetActive(false);

		if (index == ObjGoldList.Count - 1)
		{
			// 当最后一个金币飞行动画播放完毕，显示领取结束动效
			while (ObjGoldList.Count != 0)
			{
				NGUITools.Destroy(ObjGoldList[0]);
				ObjGoldList.RemoveAt(0);
			}
			ObjTargetPos.GetComponent<TweenPosition>().enabled = false;
			ObjTargetPos.transform.localPosition = goldStartPos;
			ObjGetStartEffect.SetActive(false);
			ObjGetEndEffect.SetActive(true);

			Invoke("_hidePanel", 0.3f); // 金币动画播放结束后界面消失
		}
		else if (index == 0)
		{
			// 调用移动金币数据图标移动
			ObjTargetPos.GetComponent<TweenPosition>().enabled = true;
            _setGoldCount();
        }
    }

    // 金币动效结束后面板淡出
    private void _hidePanel() {
        ObjGetEndEffect.SetActive(false);

        TweenAlpha ta = SprBg.GetComponent<TweenAlpha>();
        if (ta == null) {
            ta = SprBg.gameObject.AddComponent<TweenAlpha>();
        }
        ta.from = SprBg.alpha;
        ta.to = 0;
        ta.duration = 0.5f;
        ta.PlayForward();

        Main.scene.ui.topBar.SetBarBaseInfo();

        Invoke("_closePanel", ta.duration - 0.2f);
    }

    // 关闭金币面板
    private void _closePanel() {
        // 清空存储的信息
        PlayerPrefs.DeleteKey("PVP_GET_GOLD_COUNT");
        PlayerPrefs.DeleteKey("PVE_GET_GOLD_COUNT");
        if (goldEffectOver != null) {
            goldEffectOver();
        }

        TweenAlpha ta = SprBg.GetComponent<TweenAlpha>();
        ta.ResetToBeginning();
        ta.enabled = false;
        SprBg.alpha = 0.73f;
        gameObject.SetActive(false);
    }

    private void OnEnable() {
        _initGoldInfo(); // 初始化
        StartCoroutine(_startPlayAnimation()); // 开始播放实例化出来的对象动画
    }

    private void Start() {
        // Start runs after the first OnEnable, but the coroutine waits over half a second before
        // any coin lands, so this position and tween exist before _moveFinished uses them.
        goldStartPos = ObjTargetPos.transform.localPosition;
        TweenPosition tp = ObjTargetPos.AddComponent<TweenPosition>();
        tp.from = new Vector3(goldStartPos.x - 3, goldStartPos.y, goldStartPos.z);
        tp.to = new Vector3(goldStartPos.x + 3, goldStartPos.y, goldStartPos.z);
        // PingPong between x-3 and x+3 with a near-zero duration makes the target jitter while
        // enabled; it stays off until the first coin lands.
        tp.style = UITweener.Style.PingPong;
        tp.duration = 0.000001f;
        tp.enabled = false;
    }

    /// <summary> 设置获得金币的数量 </summary>
    /// <param name="goldCount"> 获得的金币数量 </param>
    /// <param name="effectOver"> 界面关闭后执行的回调函数 </param>
    public void SetGoldCount(int goldCount, GoldEffectOver effectOver) {
        goldEffectOver = effectOver;
        // Step per 0.05 s tick, so the count-up takes about 40 ticks: 100 gold gives ceil(2.5) = 3
        // per tick.
        perAddCount = Mathf.CeilToInt((goldCount * 1.0f) / 40);
        labGoldCount.text = (Main.data.bag.GetGoldCount() - goldCount).ToString();
    }
}
