/*
 * Acts as a long-lived Unity helper component. It sets the display language in Awake, runs a
 * once-per-second countdown tick, and offers string splitting and UI depth, layer and lookup
 * utilities. It keeps a network heartbeat going with a repeating Invoke that triggers a reconnect
 * when a reply flag is still set, and it toggles the heartbeat when the app pauses or resumes.
 * Config XML files are fetched one at a time by chained coroutines, cached under
 * persistentDataPath and reused while the stored version matches. It also bridges Android activity
 * calls for an SDK login and charge flow and for WeChat OAuth login, keeping tokens in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Boomlagoon.JSON;
using System.Xml;
using System.IO;
using System.Text;
using System;

public class MonoTool : MonoBehaviour
{
    public readonly string[] MoneyFlag = {"¥", "HK$", "MOP$", "NT$"};
    public enum langType { CHINESE = 0, CHINESE_TRADITIONAL = 1 };
    /// <summary>
    /// appId and appSec are sent in the WeChat OAuth token exchange, and appId also in the refresh
    /// request.
    /// </summary>
    private string appId = "YOUR_WECHAT_APP_ID";
    private string appSec = "YOUR_WECHAT_APP_SECRET";
    public Dictionary<string, string> shopItemPriceDic;
    System.Collections.ArrayList process_log_message;
    string process_error_log = string.Empty;
    /// <summary>
    /// Set when the SDK login callback delivers a non-empty user id and cleared on logout; while it
    /// is false, sdkLoginExit starts the SDK login again.
    /// </summary>
    private bool isSdkLogined = false;
    /// <summary>
    /// Keeps Escape from sending a second SDK exit request while one is open; CallSdkQuit sets it
    /// and sdkExitCancelCallback clears it.
    /// </summary>
    private bool isExitShow = false;
    /// <summary>
    /// Flipped on each OnApplicationPause call instead of read from an argument, so it depends on
    /// pause and resume calls alternating; Start resets it to false.
    /// </summary>
    private bool pauseStatus = false;
    /// <summary>
    /// Decides what _wxLoginGetUserInfo does with the profile: true logs in with the unionid, false
    /// links WeChat to the current character.
    /// </summary>
    private bool isWXLogin;

    /// <summary>
    /// Holds the single wait dialog shown during reconnect; ShowAlertWait creates at most one, and
    /// DestoryAlertWait destroys it and clears the field.
    /// </summary>
    private GameObject _alertWait = null;

    /// <summary>
    /// Key 0 maps to simplified Chinese and keys 1 to 3 to traditional Chinese.
    /// </summary>
    public Dictionary<int, langType> languageInfo = new Dictionary<int, langType>()
    {
        {0, langType.CHINESE},
        {1, langType.CHINESE_TRADITIONAL},
        {2, langType.CHINESE_TRADITIONAL},
        {3, langType.CHINESE_TRADITIONAL}
    };
    /// <summary>
    /// Static, so other classes read it as MonoTool.languageType. Its int value indexes
    /// ChineseConfig.Tips and picks the language_config file variant.
    /// </summary>
    public static langType languageType; //语言
    public static int areaType;//地区代码
    public delegate void GetHeadIconCallback(Texture headIcon);
    /// <summary>
    /// Receives the texture from GetPlayerHeadIconTexture; if nothing is assigned, the fetched
    /// texture is dropped.
    /// </summary>
    public GetHeadIconCallback GetHeadIcon;

    public GameObject ObjGuangDian;
    /// <summary>
    /// Filled by InitNpcPos in Awake with keys "1" to "40"; Dictionary.Add throws on a duplicate
    /// key, so the fill must run only once per instance.
    /// </summary>
    public Dictionary<string, Vector3> NpcPosDic = new Dictionary<string, Vector3>();

    void Awake()
    {
        // Awake runs before Start, so languageType is already set when Start decides whether to
        // hide ObjGuangDian.
        InitNpcPos();
        _initLanuageType();
    }

    void Start()
    {
        pauseStatus = false;

        // ObjGuangDian stays active only for simplified Chinese.
        if (languageType != langType.CHINESE)
        {
            ObjGuangDian.SetActive(false);
        }
        _countDown();
    }

    /// <summary>
    /// Ticks the black market refresh and mission finish countdowns, then schedules itself again
    /// one second later. The tick therefore runs for the life of the component, and it simply skips
    /// work while Main.data is still null.
    /// </summary>
    private void _countDown()
    {
        if (Main.data != null)
        {
            Main.data.blackMarket.RefreshTimeCountDown();
            Main.data.mission.FinishTimeCountDown();
        }

        Invoke("_countDown", 1.0f);
    }

    /// <summary>
    /// Any code other than 0 from CheckIPV.GetLocalLanguage falls back to traditional; for example,
    /// 2 gives CHINESE_TRADITIONAL.
    /// </summary>
    private void _initLanuageType()
    {
        //获取当前语言类型
        int lang = CheckIPV.GetLocalLanguage();
        if (lang == 0)
            languageType = langType.CHINESE;
        else
            languageType = langType.CHINESE_TRADITIONAL;
    }

    /// <summary>
    /// Entries are split on '|' and each one is read as key:price, so "a:6.00|b:30.00" yields a→"6"
    /// and b→"30". Only the literal ".00" is removed, so "6.50" stays as it is. The dictionary is
    /// rebuilt on every call, an entry without ':' throws IndexOutOfRangeException, and a repeated
    /// key throws on Add.
    /// </summary>
    public void SetShopItemPrice(string priceItem)
    {
        shopItemPriceDic = new Dictionary<string, string>();
        string[] shopPriceList = priceItem.Split('|');
        for (int i = 0; i < shopPriceList.Length; i++)
        {
            string[] itemList = shopPriceList[i].Split(':');
            itemList[1] = itemList[1].Replace(".00", string.Empty);
            shopItemPriceDic.Add(itemList[0], itemList[1]);
        }

        // The shop page is refreshed only when the scene and its UI exist, so prices can be stored
        // before the UI is built.
        if (Main.scene != null)
        {
            if (Main.scene.ui != null)
            {
                Main.scene.ui.pageShop.ShowChargeInfo();
            }
        }
    }
    /// <summary>
    /// 设置字体
    /// </summary>
    public void SetFontStyle()
    {
        GameObject fontType = null;
        if (languageType == langType.CHINESE)
        {
            fontType = Main.netResource.GetPrefab("Jianti");
        }
        else if (languageType == langType.CHINESE_TRADITIONAL)
        {
            fontType = Main.netResource.GetPrefab("Fanti");
        }
        // The atlas of the chosen font prefab becomes the shared atlas in UiResetSpriteContent; a
        // language outside the two handled leaves fontType null, and this line then throws.
        UiResetSpriteContent.atlas = fontType.GetComponent<UIAtlas>();
    }

    /// <summary>
    /// 实例化游戏物体
    /// </summary>
    public GameObject InstantiateObj(GameObject _go)
    {
        if (_go != null)
        {
            return Instantiate(_go) as GameObject;
        }
        return null;
    }

    /// <summary>
    /// 概率
    /// </summary>
    public bool IsProbability(float _value, int _total = 100)
    {
        // The range is scaled to tenths so fractional percentages count. With _value 12.5 and
        // _total 100, ran comes from 1..1000 because the int Range excludes its upper bound, and
        // 125 of those values return true, a 12.5% chance. A _value at or above _total always
        // returns true, and zero or below never does.
        int ran = UnityEngine.Random.Range(1, _total * 10 + 1);
        if (ran > 0 && ran <= _value * 10)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 切割字符串
    /// </summary>
    public List<string> CutString(string _str, char _cutFlay = ',')
    {
        // Returns null rather than an empty list for null or empty input. Empty fields are kept:
        // "a,,b" gives ["a","","b"] and "a," gives ["a",""].
        if (!string.IsNullOrEmpty(_str))
        {
            List<string> list = new List<string>();
            while (true)
            {
                int i = _str.IndexOf(_cutFlay);
                if (i == -1)
                {
                    list.Add(_str);
                    break;
                }
                else
                {
                    list.Add(_str.Substring(0, i));
                    // Drops the field just added and its separator; this has the same effect as
                    // Substring(i + 1).
                    _str = _str.Substring(i + 1, _str.Length - i - 1);
                }
            }
            return list;
        }
        return null;
    }

    /// <summary>
    /// 切割字符串(int)
    /// </summary>
    public List<int> CutStringToInt(string _str, char _cutFlay = ',')
    {
        // Splits like CutString but passes each field through int.Parse, so "3,10" gives [3,10],
        // while an empty field, as in "1,,2" or "1,", throws FormatException.
        if (!string.IsNullOrEmpty(_str))
        {
            List<int> list = new List<int>();
            while (true)
            {
                int i = _str.IndexOf(_cutFlay);
                if (i == -1)
                {
                    list.Add(int.Parse(_str));
                    break;
                }
                else
                {
                    list.Add(int.Parse(_str.Substring(0, i)));
                    _str = _str.Substring(i + 1, _str.Length - i - 1);
                }
            }
            return list;
        }
        return null;
    }

    /// <summary>
    /// 切割字符串(float)
    /// </summary>
    public List<float> CutStringToFloat(string _str, char _cutFlay = ',')
    {
        // Parses with the invariant culture, so '.' is the decimal mark on every device locale;
        // for example, "1.5,2" gives [1.5, 2].
        if (!string.IsNullOrEmpty(_str))
        {
            List<float> list = new List<float>();
            while (true)
            {
                int index = _str.IndexOf(_cutFlay);
                if (index == -1)
                {
                    list.Add(float.Parse(_str, CultureInfo.InvariantCulture));
                    break;
                }
                else
                {
                    list.Add(float.Parse(_str.Substring(0, index), CultureInfo.InvariantCulture));
                    _str = _str.Substring(index + 1, _str.Length - index - 1);
                }
            }
            return list;
        }
        return null;
    }

    /// <summary>
    /// Splits the decimal text of a number into one-character strings: 305 gives ["3","0","5"], and
    /// a negative number keeps '-' as its first element.
    /// </summary>
    public List<string> CutNumberToString(int _number)
    {
        string numberStr = _number.ToString();
        List<string> strNumberList = new List<string>();
        for (int i = 0; i < numberStr.Length; i++)
        {
            strNumberList.Add(numberStr.Substring(i,1));
        }

        return strNumberList;
    }


    /// <summary>
    /// 设置深度值
    /// </summary>
    public void ResetDepth(GameObject _obj, int _depth)
    {
        // Adds _depth to each widget's current depth instead of setting it, so two calls shift the
        // depth twice; each widget is also enabled. GetComponentsInChildren includes the object
        // itself but skips inactive children.
        if (_obj != null)
        {
            UIWidget[] widgetList = _obj.transform.GetComponentsInChildren<UIWidget>();
            for (int i = 0; i < widgetList.Length; i++)
            {
                widgetList[i].depth += _depth;
                widgetList[i].enabled = true;
            }
        }
    }

    public void SetLayer(GameObject _obj, int _layer)
    {
        if (_obj != null)
        {
            // Covers the root and its active descendants only, because inactive objects are left
            // out of GetComponentsInChildren by default.
            Transform[] trans = _obj.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < trans.Length; i++)
            {
                trans[i].gameObject.layer = _layer;
            }
        }
    }

    /// <summary>
    /// Reuses an existing UIPlaySound or adds one, so a repeat call only replaces the clip. The
    /// clip is loaded from a Resources path and plays on press at full volume and normal pitch.
    /// </summary>
    public void AddBtnSound(GameObject objBtn, string soundName = "Sound/ButtonDown")
    {
        UIPlaySound uiPlaySound = objBtn.GetComponent<UIPlaySound>();
        if (uiPlaySound == null)
        {
            uiPlaySound = objBtn.AddComponent<UIPlaySound>();
        }
        uiPlaySound.audioClip = Resources.Load(soundName) as AudioClip;
        uiPlaySound.trigger = UIPlaySound.Trigger.OnPress;
        uiPlaySound.volume = 1.0f;
        uiPlaySound.pitch = 1.0f;
    }

    /// <summary>
    /// 根据名字查找节点
    /// </summary>
    public static GameObject GetGameObjectByName(GameObject parent, string objName)
    {
        // Searches depth first: it checks the node itself, then each child in order, so among
        // objects with the same name the first in child order wins.
        if (parent != null && parent.name == objName)
        {
            return parent;
        }
        else if (parent.transform.childCount < 1)
        {
            return null;
        }
        GameObject result = null;
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            GameObject obj = parent.transform.GetChild(i).gameObject;
            result = GetGameObjectByName(obj, objName);
            if (result != null)
            {
                break;
            }
        }
        return result;
    }

    public static void SetSprByWidth(int width, UISprite spr)
    {
        // MakePixelPerfect first restores the native size so the ratio comes from the source
        // image. For example, a native 200x100 sprite gives a ratio of 2, and a width of 300 then
        // gives a height of 150; the height is truncated, not rounded.
        spr.MakePixelPerfect();
        float bili = spr.width * 1.0f / spr.height;
        spr.width = width;
        spr.height = (int)(width / bili);
    }

    /// <summary>
    /// A pause stops the heartbeat and a resume restarts it. Both branches do nothing unless the
    /// command and data objects exist and a character with an ID above zero is logged in.
    /// </summary>
    public void OnApplicationPause()
    {
        pauseStatus = !pauseStatus;

        if (pauseStatus == true)
        {
            if (Main.cmd == null || Main.data == null || Main.data.character.ID <= 0)
                return;
            CancelHB();
        }
        else 
        {
            if (Main.cmd == null || Main.data == null || Main.data.character.ID <= 0)
                return;
            // Restarts only if no heartbeat is scheduled, so a resume never stacks a second
            // InvokeRepeating.
            if (base.IsInvoking("HBEexcuteTest") == false)
            {
                StartHB();
            }
            
        }
    }

    /// <summary>
    /// Stops the heartbeat and closes the connection first, so no heartbeat tick runs against the
    /// closed connection. Inside a PVE fight it reconnects in place; elsewhere it resets the guide
    /// flag and returns to the login scene.
    /// </summary>
    public void NetReconnect()
    {
        Debug.Log("NetReconnect");

        CancelHB();

        Main.net.Close();

        if (Main.scene.fightPVE != null)
        {
            Main.cmd.login.Reconnect();
        }
        else
        {
            Main.data.guide.isFirst = true;
            Main.scene.ChangeSceneState(DefScene.SceneState.LOGIN);
        }
    }

    /// <summary>
    /// Runs once a connection is ready. It removes the wait dialog, tells an active PVE fight that
    /// reconnection is done, clears HBState, then runs the heartbeat check at once and every 8
    /// seconds after that.
    /// </summary>
    public void StartHB()
    {
        DestoryAlertWait();
        if (Main.scene.fightPVE != null)
        {
            Main.scene.fightPVE.netController.ReConnectComplete();
        }
        
        Main.cmd.login.HBState = false;
        InvokeRepeating("HBEexcuteTest", 0f, 8f);
    }


    /// <summary>
    /// A tick that finds HBState set treats the connection as lost. It shows the fight warning,
    /// stops the heartbeat and, outside PVE, starts AutoReconnect. A tick that finds HBState clear
    /// closes the warning and sends another heartbeat through HBTest.
    /// </summary>
    public void HBEexcuteTest()
    {
        if (Main.cmd.login.HBState)
        {
            if (Main.scene.fight != null)
            {
                Main.scene.fight.ui.head.ShowNetWarning();
            }
            CancelHB();
            // In a PVE fight no automatic reconnect starts here; the heartbeat stops and only the
            // warning is shown.
            if (Main.scene.fightPVE == null)
            {
                AutoReconnect();
            }
            Debug.Log("reconnect");
        }
        else
        {
            if (Main.scene.fight != null)
            {
                Main.scene.fight.ui.head.CloseNetWarning();
            }
            Main.cmd.login.HBTest();
        }
    }

    public void CancelHB()
    {
        CancelInvoke("HBEexcuteTest");
    }

    public void AutoReconnect()
    {
        // A code of zero or more goes ahead: it shows the wait dialog, closes the connection and
        // reconnects. A negative code opens a two-button dialog that calls back into the
        // GameObject overload, so the user can retry the check as often as needed.
        int errorCode = Main.net.CheckNetworkState();
        if (errorCode >= 0)
        {
            ShowAlertWait();
            Main.net.Close();
            Main.cmd.login.Reconnect();
        }
        else
        {
            Main.tips.ShowDialogTwoBtn(ChineseConfig.Tips[(int)MonoTool.languageType][7], AutoReconnect);   
        }
    }

    /// <summary>
    /// Wraps AutoReconnect in the GameObject signature that the dialog button callback needs; the
    /// argument is ignored.
    /// </summary>
    public void AutoReconnect(GameObject go)
    {
        AutoReconnect();
    }

    /// <summary>
    /// Ignores its argument and asks the SDK to log in.
    /// </summary>
    public void sdkInited(string _userinfo = "")
    {
        UCSDKAPI("sdkLogin");
        Debug.Log("sdkLogin");
    }

    /// <summary>
    /// A non-empty user id counts as success and is stored as both macAddress and sdkAccount before
    /// the login scene continues. An empty one starts the SDK login again, so login repeats until
    /// an id arrives.
    /// </summary>
    public void sdkLoginCallback(string _userinfo = "")
    {
        Debug.Log("sdkLoginCallback");
        if (!string.IsNullOrEmpty(_userinfo))
        {
            isSdkLogined = true;
            string uid = "";
            uid = _userinfo;
            Debug.Log(uid);

            Main.data.account.macAddress = uid;
            Main.data.account.sdkAccount = uid;

            Main.scene.login.UCLoginSuccess();
        }
        else
        {
            sdkInited();
        }
    }

    /// <summary>
    /// An exit before a successful login reopens the SDK login.
    /// </summary>
    public void sdkLoginExit(string _userinfo = "")
    {
        Debug.Log("sdkLoginExit");
        if (!isSdkLogined)
        {
            sdkInited();
        }
    }

    public void sdkExitCancelCallback()
    {
        Debug.Log("sdkExitCancelCallback");
        isExitShow = false;
    }

    public void sdkCloseCallback()
    {
        Debug.Log("sdkCloseCallback");
    }

    /// <summary>
    /// PlayerPrefs.DeleteAll also wipes the stored WeChat tokens and WEB_XML_VERSION, so the next
    /// config load downloads again unless curXMLVer is 0.
    /// </summary>
    public void sdkLogoutCallback()
    {
        Debug.Log("sdkLogoutCallback");
        isSdkLogined = false;
        Main.data.guide.isFirst = true;
        CancelHB();
        PlayerPrefs.DeleteAll();
        Main.scene.ChangeSceneState(DefScene.SceneState.LOGIN);
    }

    public void sdkChargeCallback(string order_id)
    {
        Debug.Log("string stream_id : " + order_id);
    }

    void CancelChargeCallback()
    {
        if (IsInvoking("getChargeCallback") == true)
        {
            CancelInvoke("getChargeCallback");
        }
    }

    /// <summary>
    /// Joins account ID, gold count, VIP level, a literal 1, character name, character ID, a
    /// literal identifier, macAddress and sign with underscores as the extra order info. price is
    /// parsed as a float in the current culture, and the quantity passed is 1.
    /// </summary>
    public void sdkCharge(string order_id, string buy_id, string item_name, string price, string sign)
    {
        Debug.Log("sdkCharge");
        string extraOrderInfo = Main.data.account.accountID + "_" + Main.data.bag.GetGoldCount() + "_" + Main.data.character.viplevel + "_1_" + Main.data.character.name + "_" + Main.data.character.ID + "_com.online.tiaodousanguo.uc.116_"
            + Main.data.account.macAddress + "_" + sign;
        Debug.Log(extraOrderInfo);
        UCSDKAPI("sdkCharge", order_id, buy_id, item_name, float.Parse(price), 1, extraOrderInfo);
        Debug.Log("sdkCharge");
    }

    /// <summary>
    /// The server config version, set through SetCurrentXMLVer before LoadingConfigList runs. It is
    /// compared with the stored WEB_XML_VERSION and appended as ?v= to download URLs.
    /// </summary>
    private int curXMLVer;//当前XML版本
    private string xmlConfigPath;//XML本地保存路径
    public void SetCurrentXMLVer(int ver)
    {
        curXMLVer = ver;
    }
    /// <summary>
    /// currentLoadCount indexes loadingList and counts finished files, and totalLoadCount sets the
    /// end point when loading begins.
    /// </summary>
    private int currentLoadCount = 0;
    private int totalLoadCount;
    private List<DefLoading.LoadingRes> loadingList;
    /// <summary>
    /// A version mismatch deletes the whole cache, starts from the network and stores the new
    /// version before any file finishes; a match reads from disk. Only the first entry is started
    /// here, and each coroutine starts the next one. An empty loading list makes loadingList[0]
    /// throw.
    /// </summary>
    public void LoadingConfigList()
    {
        xmlConfigPath = Application.persistentDataPath + "/XMLConfig";
        Debug.Log(xmlConfigPath);
        
        currentLoadCount = 0;
        loadingList = Main.loading.GetLoadingList();
        totalLoadCount = loadingList.Count;

        int localCurVer = PlayerPrefs.GetInt("WEB_XML_VERSION", 0);
        if (curXMLVer != localCurVer)
        {
            Debug.Log("Load From Net");
            DelXMLConfig();
            StartCoroutine(_startLoading(loadingList[currentLoadCount], false));
            PlayerPrefs.SetInt("WEB_XML_VERSION", curXMLVer);
        }
        else
        {
            Debug.Log("Load From Local");
            StartCoroutine(_startLoading(loadingList[currentLoadCount], true));
        }
    }

    /// <summary>
    /// A missing cached file switches this entry and all later ones to network loading, because the
    /// flag is passed on. A failed download does not advance currentLoadCount, so the same entry is
    /// requested again by the next coroutine. Progress is the finished share; for example, 3 of 12
    /// gives 0.25. After the last file, the list is cleared and the character list and language are
    /// requested.
    /// </summary>
    private IEnumerator _startLoading(DefLoading.LoadingRes loadingRes, bool isLoadLocal)
    {
        if (isLoadLocal)
        {
            string filePath = Application.persistentDataPath + "/XMLConfig/" + loadingRes.fileName;
            if (!File.Exists(filePath))
            {
                Debug.Log("file is not exist");
                isLoadLocal = false;
            }
        }
        if (!isLoadLocal)
        {
            string downUrl = loadingRes.address + loadingRes.fileName + "?v=" + curXMLVer.ToString();
            WWW www = new WWW(downUrl);
            yield return www;
            if (www.isDone && string.IsNullOrEmpty(www.error))
            {
                _setXmlInfo(www.text, loadingRes);
                currentLoadCount++;
            }
        }
        else
        {            
            _loadLocalXML(loadingRes);
            currentLoadCount++;
        }

        Main.scene.loading.SetProgress((currentLoadCount * 1.0f) / totalLoadCount);

        if (currentLoadCount >= totalLoadCount)
        {
            Main.loading.ClearLoadingList();

            Main.cmd.character.GetCharacterList();
            Main.cmd.character.SetLanguageType(languageType);
        }
        else
        {
            StartCoroutine(_startLoading(loadingList[currentLoadCount], isLoadLocal));
        }
    }

    /// <summary>
    /// Writes the downloaded text to the cache as UTF-8 without a byte-order mark, replacing any
    /// old copy, then parses it from that file, so disk and network loads share one path.
    /// </summary>
    private void _setXmlInfo(string xmlStr, DefLoading.LoadingRes loadingRes)
    {
        //缓存XML
        string savePath = _getSavePath(loadingRes.fileName);
        UTF8Encoding encoding = new UTF8Encoding(false);
        StreamWriter writer = new StreamWriter(savePath, false, encoding);
        writer.Write(xmlStr);
        writer.Close();


        _loadLocalXML(loadingRes);
    }

    private void _loadLocalXML(DefLoading.LoadingRes loadingRes)
    {
        // Any file name that contains language_config is changed to the variant for the current
        // language, such as language_config1.xml for traditional, and the change stays on the
        // loadingRes object. A missing file is skipped without notice, so that config stays unset.
        if (loadingRes.fileName.Contains("language_config"))
        {
            loadingRes.fileName = "language_config" + ((int)languageType).ToString() + ".xml";
        }
        string savePath = _getSavePath(loadingRes.fileName);
        if (File.Exists(savePath))
        {
            XmlDocument myXML = new XmlDocument();
            myXML.Load(savePath);

            Main.config.SetConfig(loadingRes.configType, loadingRes.configFun, myXML);
        }
    }

    /// <summary>
    /// Loads a single entry from the network, outside the chained list, and calls loadingOver when
    /// it is done.
    /// </summary>
    public void LoadingConfig(DefLoading.LoadingRes loadingRes, LoadingConfig.LoadingCompleteFun loadingOver)
    {
        StartCoroutine(_startLoading(loadingRes, loadingOver));
    }

    /// <summary>
    /// Unlike the list loader, a failed download is retried at once with no limit, and loadingOver
    /// runs only after a success.
    /// </summary>
    private IEnumerator _startLoading(DefLoading.LoadingRes loadingRes, LoadingConfig.LoadingCompleteFun loadingOver)
    {
        string downUrl = loadingRes.address + loadingRes.fileName + "?v=" + curXMLVer.ToString();
        Debug.Log(downUrl);
        WWW www = new WWW(downUrl);
        yield return www;
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            _setXmlInfo(www.text, loadingRes);
            loadingOver();
        }
        else
        {
            StartCoroutine(_startLoading(loadingRes, loadingOver));
        }
    }


    /// <summary>
    /// Creates the cache folder when needed; xmlConfigPath must already be set by LoadingConfigList
    /// or DelXMLConfig.
    /// </summary>
    private string _getSavePath(string fileName)
    {
        if (!Directory.Exists(xmlConfigPath))
        {
            Directory.CreateDirectory(xmlConfigPath);
        }

        return xmlConfigPath + "/" + fileName;
    }

    /// <summary>
    /// Sets xmlConfigPath if it is empty, so this works before any load, then deletes the cache
    /// folder and everything in it.
    /// </summary>
    public void DelXMLConfig()
    {
        if (string.IsNullOrEmpty(xmlConfigPath))
        {
            xmlConfigPath = Application.persistentDataPath + "/XMLConfig";
        }

        if (Directory.Exists(xmlConfigPath))
        {
            Directory.Delete(xmlConfigPath, true);
        }
    }

    void Update()
    {
        // Escape, which Unity maps to the Android back key, opens the SDK exit dialog once; later
        // presses are ignored until the cancel callback clears isExitShow.
        if (Input.GetKeyDown(KeyCode.Escape) && isExitShow == false)
        {
            CallSdkQuit();
        }
    }

    void CallSdkQuit()
    {
        isExitShow = true;
        Debug.Log("sdkExit");
        UCSDKAPI("sdkExit");
    }


    /// <summary>
    /// Stops the heartbeat, blanks every stored WeChat token and expiry time, turns off quick login
    /// and saves at once before returning to login.
    /// </summary>
    public void WXLogout()
    {
        Main.data.guide.isFirst = true;
        CancelHB();
        PlayerPrefs.SetString("openid", string.Empty);
        PlayerPrefs.SetString("access_token", string.Empty);
        PlayerPrefs.SetInt("access_token_expires_in", 0);
        PlayerPrefs.SetString("refresh_token", string.Empty);
        PlayerPrefs.SetInt("refresh_token_expires_in", 0);
        PlayerPrefs.SetInt("isWXUser", 0);
        PlayerPrefs.SetInt(Main.data.account.KEY_QUICK_LOGIN, 0);
        PlayerPrefs.Save();
        Main.scene.ChangeSceneState(DefScene.SceneState.LOGIN);
    }
    
    /// <summary>
    /// Code 0 shows the success text and any other code the failure text; a code that is not a
    /// number makes int.Parse throw before the wait dialog is removed.
    /// </summary>
    public void WXShareCallBack(string code)
    {
        //成功，错误，取消
        if (int.Parse(code) == 0)
        {//success
            Main.tips.AlertTip(Main.config.language.GetInfoByIndex(30125), null, "提示");
        }
        else
        {//error，cancel
            Main.tips.AlertTip(Main.config.language.GetInfoByIndex(30126), null, "提示");
        }

        DestoryAlertWait();

    }

    /// <summary>
    /// Takes the OAuth code from the Android side; setting isWXLogin to true makes the fetched
    /// profile log in rather than link.
    /// </summary>
    public void WXLoginCallback(string code)
    {
        Debug.Log(code);
        isWXLogin = true;
        StartCoroutine(WXLoginGetToken(code));
    }

    /// <summary>
    /// Same token exchange as WXLoginCallback, but isWXLogin is false, so the fetched profile is
    /// linked to the current character.
    /// </summary>
    public void WXLinkCallback(string code)
    {
        Debug.Log("WXLinkCallback");
        Debug.Log(code);
        isWXLogin = false;
        StartCoroutine(WXLoginGetToken(code));
    }

    public void WXErrorCallback()
    { }

    /// <summary>
    /// Exchanges the code for tokens and stores their expiry as absolute times. Access expiry is
    /// now plus expires_in seconds, and refresh expiry is now plus 29 days (2,505,600 seconds). The
    /// profile request runs even if the exchange failed, using whatever tokens are already stored.
    /// </summary>
    private IEnumerator WXLoginGetToken(string code)
    {
        string url = "https://api.weixin.qq.com/sns/oauth2/access_token?appid=" + appId + "&secret=" + appSec + "&code=" + code + "&grant_type=authorization_code";
        WWW web = new WWW(url);
        yield return web;

        JSONObject json = new JSONObject();
        if (string.IsNullOrEmpty(web.error) && !string.IsNullOrEmpty(web.text))
        {
            json = JSONObject.Parse(web.text);

            PlayerPrefs.SetString("openid", json["openid"].Str);
            PlayerPrefs.SetString("access_token", json["access_token"].Str);
            PlayerPrefs.SetInt("access_token_expires_in", (int)SystemTools.GetSystemTimestamp() + int.Parse(json["expires_in"].Str));
            PlayerPrefs.SetString("refresh_token", json["refresh_token"].Str);
            PlayerPrefs.SetInt("refresh_token_expires_in", (int)SystemTools.GetSystemTimestamp() + 29 * 24 * 3600);
            PlayerPrefs.SetInt("isWXUser", 1);
            PlayerPrefs.Save();

            Debug.Log("isWXUser : save");
            Main.data.character.isWXUser = true;

            web.Dispose();
            web = null;
        }

        StartCoroutine("_wxLoginGetUserInfo");
    }

    /// <summary>
    /// Login entry for a returning user that reads the profile with the stored access token.
    /// </summary>
    public void WXLoginGetUserInfo()
    {
        isWXLogin = true;
        StartCoroutine("_wxLoginGetUserInfo");
    }

    /// <summary>
    /// Login entry that refreshes the tokens before reading the profile.
    /// </summary>
    public void WXLoginRefreshUserInfo()
    {
        isWXLogin = true;
        StartCoroutine("_wxLoginRefreshUserInfo");
    }

    /// <summary>
    /// Stops without doing anything if the reply lacks headimgurl, nickname or unionid. In login
    /// mode the nickname becomes the character name and the unionid is sent to log in. In link mode
    /// the bind prompt is hidden and the account is linked, keeping the current head icon.
    /// </summary>
    private IEnumerator _wxLoginGetUserInfo()
    {
        string access_token = PlayerPrefs.GetString("access_token");
        string openid = PlayerPrefs.GetString("openid");
        string url = "https://api.weixin.qq.com/sns/userinfo?access_token=" + access_token + "&openid=" + openid;
        WWW web = new WWW(url);
        yield return web;

        if (string.IsNullOrEmpty(web.error) && !string.IsNullOrEmpty(web.text))
        {
            Debug.Log("web text : " + web.text);
            JSONObject json = JSONObject.Parse(web.text);
            if (json == null || !json.ContainsKey("headimgurl") || !json.ContainsKey("nickname") || !json.ContainsKey("unionid"))
            {
                yield break;
            }
            string _tmp = json["headimgurl"].Str.Replace("\\", string.Empty);
            Debug.Log("welcome wx user : " + json["nickname"].Str);
            if (isWXLogin)
            {
                Main.data.character.name = json["nickname"].Str;
                Main.cmd.login.WXLogin(json["unionid"].Str);
            }
            else
            {
                Debug.Log("wxlogin request : HideBindWeChat");
                Main.scene.ui.pagePvp.HideBindWeChat();
                Main.cmd.character.LinkWeiXin(json["nickname"].Str, Main.data.character.headicon, json["unionid"].Str, 3);
            }
        }
    }

    /// <summary>
    /// Rewrites the tokens and expiry times as WXLoginGetToken does, but neither sets isWXUser nor
    /// calls Save. The profile request follows whether or not the refresh worked.
    /// </summary>
    private IEnumerator _wxLoginRefreshUserInfo()
    {
        string refresh_token = PlayerPrefs.GetString("refresh_token");
        string openid = PlayerPrefs.GetString("openid");
        string url = "https://api.weixin.qq.com/sns/oauth2/refresh_token?appid=" + appId + "&grant_type=refresh_token&refresh_token=" + refresh_token;
        WWW web = new WWW(url);
        yield return web;

        if (string.IsNullOrEmpty(web.error) && !string.IsNullOrEmpty(web.text))
        {
            JSONObject json = JSONObject.Parse(web.text);
            PlayerPrefs.SetString("openid", json["openid"].Str);
            PlayerPrefs.SetString("access_token", json["access_token"].Str);
            PlayerPrefs.SetInt("access_token_expires_in", (int)SystemTools.GetSystemTimestamp() + int.Parse(json["expires_in"].Str));
            PlayerPrefs.SetString("refresh_token", json["refresh_token"].Str);
            PlayerPrefs.SetInt("refresh_token_expires_in", (int)SystemTools.GetSystemTimestamp() + 29 * 24 * 3600);
        }

        StartCoroutine("_wxLoginGetUserInfo");
    }

    public Texture CheckHeadIcon(string headIcon = "1")
    {
        return Main.netResource.GetImageFromAB(headIcon);
    }

    public void GetPlayerHeadIcon(string headIcon = "1")
    {
        StartCoroutine(GetPlayerHeadIconTexture(headIcon));
    }

    /// <summary>
    /// A value that contains "http:" is treated as a URL: backslashes are removed and the last
    /// character is replaced with "96", so ".../0" becomes ".../96". Any other value is an
    /// asset-bundle image name. The callback fires only after a successful download and only when
    /// it is set.
    /// </summary>
    private IEnumerator GetPlayerHeadIconTexture(string headIcon)
    {
        if (headIcon.Contains("http:"))
        {
            string _tmp = headIcon.Replace("\\", string.Empty);
            WWW icon = new WWW(_tmp.Substring(0, _tmp.Length - 1) + "96");
            yield return icon;
            if (string.IsNullOrEmpty(icon.error))
            {
                if (GetHeadIcon != null)
                {
                    GetHeadIcon(icon.texture);
                }
            }
        }
        else
        {
            if (GetHeadIcon != null)
            {
                GetHeadIcon(Main.netResource.GetImageFromAB(headIcon));
            }
        }
    }

    /// <summary>
    /// Shows at most one wait dialog at a time.
    /// </summary>
    public void ShowAlertWait()
    {
        if (_alertWait != null)
            return;

        _alertWait = Main.tips.AlertWait();
    }

    public void DestoryAlertWait()
    {
        if (_alertWait != null)
        {
            Destroy(_alertWait);
            _alertWait = null;
        }
    }

    /// <summary>
    /// Fixed position offsets per NPC, keyed by id strings "1" to "40"; several ids share the same
    /// offset.
    /// </summary>
    private void InitNpcPos()
    {
        NpcPosDic.Add("1", new Vector3(0, -11, 0));
        NpcPosDic.Add("2", new Vector3(20, -40, 0));
        NpcPosDic.Add("3", new Vector3(-35, -15, 0));
        NpcPosDic.Add("4", new Vector3(-20, -20, 0));
        NpcPosDic.Add("5", new Vector3(30, 5, 0));
        NpcPosDic.Add("6", new Vector3(20, 0, 0));
        NpcPosDic.Add("7", new Vector3(50, -12, 0));
        NpcPosDic.Add("8", new Vector3(0, 0, 0));
        NpcPosDic.Add("9", new Vector3(40, 0, 0));
        NpcPosDic.Add("10", new Vector3(40, 0, 0));
        NpcPosDic.Add("11", new Vector3(0, 0, 0));
        NpcPosDic.Add("12", new Vector3(12, -30, 0));
        NpcPosDic.Add("13", new Vector3(55, 0, 0));
        NpcPosDic.Add("14", new Vector3(70, -35, 0));
        NpcPosDic.Add("15", new Vector3(26, -33, 0));
        NpcPosDic.Add("16", new Vector3(92, 0, 0));
        NpcPosDic.Add("17", new Vector3(62, 0, 0));
        NpcPosDic.Add("18", new Vector3(5, 0, 0));
        NpcPosDic.Add("19", new Vector3(45, 0, 0));
        NpcPosDic.Add("20", new Vector3(10, 15, 0));
        NpcPosDic.Add("21", new Vector3(0, 0, 0));
        NpcPosDic.Add("22", new Vector3(65, 0, 0));
        NpcPosDic.Add("23", new Vector3(0, -10, 0));
        NpcPosDic.Add("24", new Vector3(55, -30, 0));
        NpcPosDic.Add("25", new Vector3(50, 0, 0));
        NpcPosDic.Add("26", new Vector3(50, 0, 0));
        NpcPosDic.Add("27", new Vector3(50, -25, 0));
        NpcPosDic.Add("28", new Vector3(70, 0, 0));
        NpcPosDic.Add("29", new Vector3(73, -63, 0));
        NpcPosDic.Add("30", new Vector3(30, 0, 0));
        NpcPosDic.Add("31", new Vector3(-38, 0, 0));
        NpcPosDic.Add("32", new Vector3(0, 0, 0));
        NpcPosDic.Add("33", new Vector3(0, 0, 0));
        NpcPosDic.Add("34", new Vector3(75, 0, 0));
        NpcPosDic.Add("35", new Vector3(50, 0, 0));
        NpcPosDic.Add("36", new Vector3(-38, 0, 0));
        NpcPosDic.Add("37", new Vector3(0, 0, 0));
        NpcPosDic.Add("38", new Vector3(0, 0, 0));
        NpcPosDic.Add("39", new Vector3(75, 0, 0));
        NpcPosDic.Add("40", new Vector3(50, 0, 0));
    }
    public void WXLogin()
    {
        SDKApi("_WXLogin");
    }

    public void WXLink()
    {
        SDKApi("_WXLink");
     
    }

    /// <summary>
    /// 微信分享
    /// </summary>
    /// <param name="_title">分享标题</param>
    /// <param name="_desc">分享描述</param>
    public void WXShare(string _title, string _desc, string _httpurl, bool _isTimeLine)
    {
        // Passes _title as both the first and the last argument, with language entries 8 and 9
        // between them.
        SDKApi("_WXShare", _title, _desc, Main.config.language.GetInfoByIndex(8), Main.config.language.GetInfoByIndex(9), _title);
    }

    public void IsWXAppInstalled()
    {
        SDKApi("_IsWXAppInstalled");
    }

    public void CallbackIsWXAppInstalled(string _installed)
    {
        Main.scene.login.WXCallback(_installed);
    }

    //调用SDK接口
    public void SDKApi(string apiName, params object[] args)
    {
        Debug.Log(apiName);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call(apiName, args);
    }

    /// <summary>
    /// Uses the same call path as SDKApi and serves the sdk* login, exit and charge calls.
    /// </summary>
    public void UCSDKAPI(string apiName, params object[] args)
    {
        Debug.Log(apiName);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call(apiName, args);
    }


}
