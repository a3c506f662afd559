/*
 * Shows a pop-up carousel of notice images loaded from local files, with one dot per image and a
 * marker over the current one. ShowNotice clones one texture and one dot per image. It starts a
 * coroutine that loads the images one at a time and schedules _playImage, which advances the
 * scroll view every three seconds and wraps back to the first image. Dragging pauses that timer
 * and releasing restarts it. A checkbox flag records, as a date string in PlayerPrefs, that the
 * notice was closed while ticked, so it opens ticked again the same day.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UiNotice : MonoBehaviour {

    /// <summary>
    /// Horizontal spacing between dots.
    /// </summary>
    const float POINT_GAP = 40.0f;
    /// <summary>
    /// Width of one image; images are placed and scrolled in steps of this size.
    /// </summary>
    const float IMAGE_WIDTH = 547.0f;

    const int PLAY_IMG_TIME = 3;

    public GameObject ObjSelectFlag;
    public UISprite SprCurrent;
    public UISprite SprFlag;
    public UITexture TexNotice;
    public UIEventListener[] clickListeners;

    int loadTotalCount;
    List<UITexture> texList;
    List<GameObject> listObjFlag;

    UiMask uiMask;

    public UIScrollView scrollView;

    /// <summary>
    /// Index of the image on screen, shared by _playImage and _stopMoving.
    /// </summary>
    int showCurIndex = 0;

    #region unity callback method

    void Start() {
        for (int i = 0; i < clickListeners.Length; i++) {
            clickListeners[i].onClick = _objClick;
            Main.monoTool.AddBtnSound(clickListeners[i].gameObject, "Sound/ButtonDown");
        }

        scrollView.onStoppedMoving = _stopMoving;
        scrollView.onDragStarted = _dragStarted;
        scrollView.onDragFinished = _dragEnd;

        // 判断是否需要设置
        string date = PlayerPrefs.GetString("SHOW_NOTICE_INFO", string.Empty);
        // The flag starts ticked only when the stored string equals today's short date string; an
        // empty or older date leaves it unticked.
        ObjSelectFlag.SetActive(true);
        if (string.IsNullOrEmpty(date)) {
            ObjSelectFlag.SetActive(false);
        }
        else if (DateTime.Now.ToShortDateString() != date) {
            ObjSelectFlag.SetActive(false);
        }
    }

    public void ShowNotice(bool isClickShow) {
        this.gameObject.SetActive(true);
        // 判断是否需要再次显示
        if (isClickShow) {
            // 第一种情况,玩家点击了显示的公告按钮,则只加载一次
            int loadCount = PlayerPrefs.GetInt("NOTICE_COUNT");
            _loadNoticeImage(loadCount);
        }
        else {
            _loadNoticeImage(Main.data.character.noticeImgCount);
        }

    }

    void _dragStarted() {
        this.CancelInvoke("_playImage");
    }

    void _dragEnd() {
        this.Invoke("_playImage", PLAY_IMG_TIME);
    }

    void _stopMoving() {
        // Derives the shown image from the scroll offset: x = -1100 gives 1100 / 547 ≈ 2.01,
        // truncated to index 2, and the marker moves onto that dot.
        float x = scrollView.transform.localPosition.x;
        int count = (int)Mathf.Abs(x / IMAGE_WIDTH);
        showCurIndex = count;
        SprCurrent.transform.localPosition = listObjFlag[count].transform.localPosition;
    }

    void _objClick(GameObject obj) {
        if (Input.touchCount < 2) {
            Main.sound.PlayBtnAudio();
            switch (obj.name) {
                case "BtnClose":
                    // 点了关闭按钮,则写入PlayerPrefs
                    if (ObjSelectFlag.activeInHierarchy) {
                        PlayerPrefs.SetString("SHOW_NOTICE_INFO", DateTime.Now.ToShortDateString());
                    }
                    else {
                        PlayerPrefs.SetString("SHOW_NOTICE_INFO", string.Empty);
                    }
                    NGUITools.Destroy(this.gameObject);
                    break;

                case "BtnSelect":
                    ObjSelectFlag.SetActive(!ObjSelectFlag.activeInHierarchy);
                    break;
            }
        }
    }

    void OnEnable() {
        this.transform.GetChild(0).GetComponent<TweenScale>().enabled = true;
        uiMask = Main.tips.CreateMask(this.transform.parent.gameObject);
        uiMask.ShowMaskPanel(gameObject.GetComponent<UIPanel>());
    }

    void OnDisable() {
        // Resets the open tween to its start scale, hides the mask made in OnEnable, and runs the
        // automatic daily sign-in if today is not signed yet.
        Transform childTransform = this.transform.GetChild(0);
        childTransform.localScale = Vector3.one * 0.9f;
        childTransform.GetComponent<TweenScale>().ResetToBeginning();
        uiMask.HideMaskPanel();
        // 自动签到
        if (!Main.data.sign.IsTodaySign()) {
            Main.scene.ui.pagePvp.SignInfo.AutoSign();
        }
    }

    #endregion

    #region private method

    /// <summary>
    /// Clones one texture per image at x = i * 547, records the count for the coroutine and the
    /// carousel, then starts both.
    /// </summary>
    void _loadNoticeImage(int loadCount) {
        texList = new List<UITexture>();
        _setPointFlag(loadCount);
        ObjSelectFlag.SetActive(false);
        // 将需要的预设全部放置在界面上,并放到指定位置
        for (int i = 0; i < loadCount; i++) {
            GameObject child = NGUITools.AddChild(TexNotice.transform.parent.gameObject, TexNotice.gameObject);
            child.transform.localPosition = new Vector3(i * IMAGE_WIDTH, -11, 0);
            child.SetActive(true);
            texList.Add(child.GetComponent<UITexture>());
        }
        loadTotalCount = loadCount;
        StartCoroutine(_loadNoticeImage());
        this.Invoke("_playImage", PLAY_IMG_TIME);
    }
	
    // 播放图片
	void _playImage() {
        // Wraps after the last image, e.g. with 3 images the index runs 1, 2, 0, 1.
        showCurIndex++;
        if (showCurIndex == loadTotalCount) {
            // 如果播放完成了,则从第0张开始播
            showCurIndex = 0;
        }
        SpringPanel sp = scrollView.GetComponent<SpringPanel>();
        // SpringPanel eases the scroll view to -547 per index, the mirror of the images' positive
        // x offsets.
        sp.target = new Vector3(-547 * showCurIndex, 0, 0);
        sp.enabled = true;
	    SprCurrent.transform.localPosition = listObjFlag[showCurIndex].transform.localPosition;
    	// Reschedules itself, so the carousel keeps running until a drag cancels it.
    	this.Invoke("_playImage", PLAY_IMG_TIME);
	}

    IEnumerator _loadNoticeImage() {
        for (int i = 0; i < loadTotalCount; i++) {
            // Reads persistentDataPath/NoticeImage/<language number>/Img<i>.png, waiting for each
            // load before starting the next.
            string imgUrl = string.Format("file://{0}/NoticeImage/{1}/Img{2}.png", Application.persistentDataPath, (int)MonoTool.languageType, i);
            WWW www = new WWW(imgUrl);
            yield return www;
            texList[i].mainTexture = www.texture;
            texList[i].MakePixelPerfect();
        }
        Main.data.character.noticeImgCount = 0;
    }

    // 显示图片标示
    void _setPointFlag(int totalCount) {
        listObjFlag = new List<GameObject>();
        float x = 0;
        // Centers the dots on x = 0: with 4 dots x starts at -2 * 40 + 20 = -60, giving -60, -20,
        // 20, 60; with 3 dots it starts at -40, giving -40, 0, 40.
        if (totalCount % 2 == 0) {
            //偶数
            int temp = totalCount / 2;
            x = -temp * POINT_GAP + 20;
        }
        else {
            // 奇数
            int temp = (totalCount - 1) / 2;
            x = -temp * POINT_GAP;
        }

        for (int i = 0; i < totalCount; i++) {
            GameObject child = NGUITools.AddChild(SprFlag.transform.parent.gameObject, SprFlag.gameObject);
            child.transform.localPosition = new Vector3(x + POINT_GAP * i, -430, 0);
            child.SetActive(true);
            listObjFlag.Add(child);
        }
        SprCurrent.transform.localPosition = listObjFlag[0].transform.localPosition;
    }

    #endregion
}
