/*
 * Catches Unity log output, shows it in an on-screen debug overlay, and appends each caught
 * message to a file named from SystemTools.GetSystemYmdh() under persistent data. Awake registers
 * HandleLog as the log callback. HandleLog keeps recent ordinary messages in a bounded list and
 * gathers errors with their stack traces into one string, and OnGUI draws both while DebugMode is
 * on. Static helpers also append one CSV row of fight counters per call and return the player to
 * the login scene.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;


public class MonoDebug : MonoBehaviour
{
    public bool DebugMode;
    private int pressTimes;
    private string Version = "a.0624.14.04;s2:";
    public enum XMLAddrState
    {
        Local,
        Web
    }
    public static XMLAddrState XMLSate = XMLAddrState.Web;
    void Awake()
    {
        // Standalone desktop players get a fixed 400x712 windowed resolution.
        if (Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            //webplayer下设置分辨率是不会起作用的
            Screen.SetResolution(400, 712, false);
        }

        // The flag is cleared right after registering, so one instance adds HandleLog only once
        // even if Awake runs again.
        if (firstShowBool)
        {
            firstShowBool = false;
            Application.RegisterLogCallback(new Application.LogCallback(HandleLog));
        }

        // In the OSX editor the overlay starts off, and OnGUI also skips the log panels there.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            DebugMode = false;
        }
    }

    void Start()
    {
       
    }
    #region log
    private ArrayList process_log_message = new ArrayList();
    private string process_error_log = string.Empty;
    private bool firstShowBool = true;
    void OnGUI()
    {
        // Pressing resets the tap counter, and releasing cancels any pending AddPresstime invoke,
        // so counting stops when the button is let go.
        if (Input.GetMouseButtonDown(0))
        {
            pressTimes = 0;
            ShowDebug();
        }

        if (Input.GetMouseButtonUp(0))
        {
            this.CancelInvoke("AddPresstime");
        }




        // Messages are joined newest first, because HandleLog inserts each one at index 0.
        if (DebugMode && Application.platform != RuntimePlatform.OSXEditor)
        {
            string str = string.Empty;
            foreach (string pm_log in process_log_message)
            {
                str += pm_log + "\n";
            }
            GUIStyle style = new GUIStyle();
            style.normal.textColor = Color.blue;
            style.fontSize = 30;
            GUI.Label(new Rect(0, 0, 500, 250), str, style);

            GUIStyle Errorstyle = new GUIStyle();
            Errorstyle.normal.textColor = Color.red;
            // The error panel is anchored 500 pixels above the bottom edge.
            GUI.Label(new Rect(0, Screen.height - 500, 500, 500), process_error_log, Errorstyle);
        }


        if (DebugMode)
        {
            GUIStyle style = new GUIStyle();
            style.normal.textColor = Color.green;
            style.fontSize = 20;
            GUI.Label(new Rect((Screen.width / 2) - 100, Screen.height - 20, 200, 50), Version + SystemTools.GetSystemYmdh(), style);

            // Clear wipes Unity's cache and every PlayerPrefs key, then quits, so all saved
            // settings are lost.
            if (GUI.Button(new Rect(Screen.width - 100, 30, 100, 100), "Clear"))
            {
                Caching.CleanCache();
                PlayerPrefs.DeleteAll();
                Application.Quit();
            }
        }
    }

    void OnEnable() { }
    void OnDisable() { }


    void HandleLog(string logString, string stackTrace, LogType logType)
    {
        // This keeps the list at 15 entries. With 15 stored, a new info message drops index 14,
        // the oldest, and is inserted at 0, so the count stays 15.
        if (process_log_message.Count >= 15)
        {
            process_log_message.RemoveAt(process_log_message.Count - 1);//删除最后的
        }
        if (logType == LogType.Error || logType == LogType.Exception)
        {
            // Each new error and its trace go in front of older ones, so the newest error shows at
            // the top.
            process_error_log = logString + "\n" + stackTrace + "\n" + process_error_log + "\n";

            WriteDebugLog(logString + "\n" + stackTrace);
        }
        else
        {
            process_log_message.Insert(0, logString);

            WriteDebugLog(logString + "\n");
        }
    }
    void WriteDebugLog(string txt)
    {
        try
        {
            txt = System.DateTime.Now.ToString() + " " + txt;
            String filepath = Application.persistentDataPath + "/debuglog_" + SystemTools.GetSystemYmdh() + ".dlv";
            // The file is created empty first, and then the StreamWriter in append mode adds the
            // line. Only IOException is caught here.
            if (!File.Exists(filepath))
            {
                FileStream sm = new FileStream(filepath, FileMode.Create, FileAccess.Write);
                sm.Close();
            }


            StreamWriter sw = new StreamWriter(filepath, true);
            sw.WriteLine(txt);
            sw.Close();
        }
        catch (System.IO.IOException error)
        {
            Debug.Log(error.StackTrace);
        }
    }

    void ShowDebug()
    {
    }

    void AddPresstime()
    {
        pressTimes++;
        // On the fifth call DebugMode flips and the repeating invoke is cancelled.
        if (pressTimes >= 5)
        {
            if (DebugMode)
            {
                DebugMode = false;
                Debug.Log("Now CanNot Debug.Log");
            }
            else
            {
                DebugMode = true;
                Debug.Log("Now Can Debug.Log");

            }
            this.CancelInvoke("AddPresstime");
        }
    }
    #endregion

    public static void LogCount(int _round)
    {
        // Both players' data is read from Main.scene.fight, so this must be called while a fight
        // exists.
        DefFight.FightPlayerData my_data = Main.scene.fight.data.GetPlayerData(DefFight.Controller.PLAYER);
        DefFight.FightPlayerData other_data = Main.scene.fight.data.GetPlayerData(DefFight.Controller.NPC);

        try
        {
            string dataPath = Application.persistentDataPath + "/";
            int count = System.IO.Directory.GetFiles(dataPath).Length + 1;
            string filepath = dataPath + SystemTools.GetSystemYmdh() + ".csv";
            Debug.LogError(filepath);
            string str = string.Empty;
            // Column order: player active, three, four and five counts, the same four for the NPC,
            // then the round number.
            str = my_data.activeCount.ToString() + "," + my_data.delThreeCount.ToString() + "," + my_data.delFourCount.ToString() + "," + my_data.delFiveCount.ToString() + "," + other_data.activeCount.ToString() + "," + other_data.delThreeCount.ToString() + "," + other_data.delFourCount.ToString() + "," + other_data.delFiveCount.ToString() + "," + _round.ToString() ;



            if (!File.Exists(filepath))
            {
                FileStream sm = new FileStream(filepath, FileMode.Create, FileAccess.Write);
                sm.Close();
            }


            StreamWriter sw = new StreamWriter(filepath, true);
            sw.WriteLine(str);
            sw.Close();
        }
        catch (System.IO.IOException error)
        {
            Debug.Log(error.StackTrace);
        }
    }

    public static void ReConnetServer()
    {
        // openType is set to -1 before the scene changes to LOGIN.
        Main.data.account.openType = -1;
        Main.scene.ChangeSceneState(DefScene.SceneState.LOGIN);
    }

    void YuYin()
    {
    }
}
