/*
 * Captures every Unity log message into an on-screen list and offers three buttons: disconnect,
 * show or hide the list, and clear it. Start registers the log callback once and seeds the list
 * with the last message saved by the previous run. HandleLog then folds repeats into counts and
 * saves each message. OnGUI draws the buttons and, when toggled on, the coloured list.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;
using System;
public class GameLogTool : MonoBehaviour
{
    public bool EnabelTool;
    /// <summary>
    /// Keyed by the full formatted message, so identical messages share one entry and only its
    /// Count grows.
    /// </summary>
    private Dictionary<string, LogInfo> LogDic;
    private Vector2 scrollPosition = new Vector2();
    private bool inited;
    private bool show; 
    private GUIStyle labelGUIStyle = new GUIStyle();
    /// <summary>
    /// Set in Awake, so with several instances the last one to wake is returned.
    /// </summary>
    private static GameLogTool _instance = null;
    public static GameLogTool Instance
    {
        get { return GameLogTool._instance; }
    }

    void Awake()
    { 
        _instance = this;
    }
    void Start()
    {
        // OnGUI calls Start on every GUI event, so inited limits setup and callback registration
        // to one run.
        if (EnabelTool && !inited)
        {
            Debuger.EnableLog = true;
            LogDic = new Dictionary<string, LogInfo>();
            Application.RegisterLogCallback(HandleLog);
            inited = true;
            // PlayerPrefs keeps the latest message across launches, so a message logged just
            // before the app closed shows up on the next start.
            string lastErrorMsg = PlayerPrefs.GetString("LastDebug", string.Empty);
            LogDic.Add(lastErrorMsg, new LogInfo(lastErrorMsg, LogType.Warning));
            // Font size scales with screen height: 1080 pixels gives size 14.
            labelGUIStyle.fontSize = (int)(Screen.height  *0.013f);
        }
    }
    void OnGUI()
    {
        if (!EnabelTool)
        {
            return;
        }
        Start();
        if (show)
        {
            ProcessLog();
        }
        if (GUI.Button(new Rect(Screen.width - Screen.width * 0.1f + 20, 160, Screen.width * 0.1f, Screen.height * 0.1f), "Disconnect"))
        {
            TsiU.TSingleton<NetReqGWLoginManager>.Instance.Disconnect(false);
            TsiU.TSingleton<NetManager>.Instance.Disconnect();
        }
        if (GUI.Button(new Rect(Screen.width - Screen.width * 0.1f + 20, 220, Screen.width * 0.1f, Screen.height * 0.1f), "DEBUG"))
        {
            show = !show;
        }
        if (GUI.Button(new Rect(Screen.width - Screen.width * 0.1f + 20, 280, Screen.width * 0.1f, Screen.height * 0.1f), "清除"))
        {
            CleanLog();
        }
    }
    public void HandleLog(string logString, string stackTrace, LogType type)
    {
        string newLog = @"{0}:{1}";
        if (type == LogType.Error)
        {
            newLog = string.Format(newLog, type, (logString + ' ' + stackTrace));
        }
        else
        {
            newLog = string.Format(newLog, type, (logString + ' ' + stackTrace));
        }
        // Every message overwrites the saved one, with a "Last" prefix so it stands out in the
        // next run's list.
        PlayerPrefs.SetString("LastDebug", "Last" + newLog);
        if (LogDic.ContainsKey(newLog))
        {
            LogDic[newLog].Count++;
        }
        else
        {
            LogDic.Add(newLog, new LogInfo(newLog, type));
        }
        CheckLog();
    }
    private void ProcessLog()
    { 
        GUILayout.BeginArea(new Rect(0, 0, Screen.width * 0.7f, Screen.height));
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(Screen.width * 0.7f), GUILayout.Height(Screen.height)); 
 
        using (Dictionary<string, LogInfo>.Enumerator enumerator = LogDic.GetEnumerator())
        { 
            while (enumerator.MoveNext())
            {
                switch (enumerator.Current.Value.type)
                {
                    case LogType.Log:
                        labelGUIStyle.normal.textColor = Color.cyan;
                        break;
                    case LogType.Warning:
                        labelGUIStyle.normal.textColor = Color.yellow;
                        break;
                    case LogType.Error:
                    case LogType.Exception:
                        labelGUIStyle.normal.textColor = Color.red;
                        break;
                    default:
                        labelGUIStyle.normal.textColor = Color.white;
                        break;
                }
                // Each row shows the message and its repeat count in the colour picked for its log
                // type.
                GUILayout.Label(enumerator.Current.Key + "--- Count=" + enumerator.Current.Value.Count, labelGUIStyle);
                
            }
             
        }
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }

    private void CheckLog()
    {
    }
     private void CleanLog()
     {
         // Only the in-memory list is cleared. The saved last message stays in PlayerPrefs.
         LogDic.Clear();
     }

    public class LogInfo
    {
        public LogType type = LogType.Log;
        public string Text = string.Empty;
        /// <summary>
        /// Starts at 1 because an entry is only created on a message's first occurrence.
        /// </summary>
        public int Count = 1;
        public LogInfo()
        {
        }
        public LogInfo(string text, LogType typ)
        {
            this.Text = text;
            this.type = typ;
        }

    }
}
