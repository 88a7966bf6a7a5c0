/*
 * Static helpers used across the game: mapping an id to a role enum, hex MD5 digests, forcing a
 * reconnect to an address, adding device details to web forms, and parsing and formatting numbers.
 * Two coroutines animate a label's number or a slider's fill over a fixed time. They must be
 * started with StartCoroutine, advance by frame time, then snap to the exact end value and call an
 * optional callback.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
public class GameUtil
{


    static public message.SelectRole GetSelectRoleById(int id)
    {
        // Enum.Parse on the id's decimal text yields that numeric value, even if no named member
        // has it.
        return (message.SelectRole)Enum.Parse(typeof(message.SelectRole), id.ToString());
    }
    /// <summary>
    /// Returns the 16-byte MD5 digest as 32 lowercase hex characters, two per byte.
    /// </summary>
    public static string EnycptData(byte[] input)
    {
        MD5 hash = MD5.Create();
        byte[] data = hash.ComputeHash(input);
        StringBuilder sb = new StringBuilder();
        foreach (byte t in data)
        {
            sb.Append(t.ToString("x2"));
        }
        return sb.ToString();
    }
    public static void ForceToLogin(string ip)
    {
        // A fresh JsonObject replaces any earlier login data, holding only the given address and
        // an empty key.
        Singleton<GameModule>.Instance.login2Data = new JsonObject();
        Singleton<GameModule>.Instance.login2Data["Address"] = ip;
        Singleton<GameModule>.Instance.login2Data["Key"] = string.Empty;
        Singleton<GameModule>.Instance.GoMatchAndConnect();
    }
    /// <summary>
    /// 添加系统信息--device,platform_id,version,system_version,system_version_number,device_name,
    /// resolution,operators,network
    /// </summary>
    public static void AddSystemInfo(WWWForm form)
    {
        form.AddField("device", SystemInfo.deviceUniqueIdentifier);
        form.AddField("platform_id", GlobalCfg.AgentID);
        form.AddField("version", GlobalCfg.Version);
        form.AddField("system_version", Uri.EscapeDataString(Application.platform.ToString()));
        form.AddField("system_version_number", Uri.EscapeDataString(SystemInfo.operatingSystem));
        form.AddField("device_name", Uri.EscapeDataString(SystemInfo.deviceModel));
        form.AddField("resolution", Uri.EscapeDataString(Screen.width + "x" + Screen.height));
        form.AddField("operators", Uri.EscapeDataString("中国联通"));

        // Only carrier data is reported as 3G. Every other reachability state, including none, is
        // sent as wifi.
        string network = "wifi";
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            network = "3G";
        }
        form.AddField("network", Uri.EscapeDataString(network));
    }



    /// <summary>
    /// 处理文本中的换行/n
    /// </summary>
    public static string ProcessNewLine(string text)
    {
        StringBuilder sb = new StringBuilder();

        for (int i = 0, count = text.Length; i < count; i++)
        {
            char newChar = text[i];

            // Turns a backslash followed by n into one newline and keeps a lone trailing
            // backslash. Text must not be null.
            if (text[i] == '\\' && i < count - 1 && text[i + 1] == 'n')
            {
                newChar = '\n';
                i++;
            }
            sb.Append(newChar);
        }
        return sb.ToString();
    }

    public static string NumberProcess(long number, string spliter = ",")
    {
        string s = number.ToString();
        if (s.Length > 3)
        {
            int count = (s.TrimStart('-').Length - 1) / 3;
            for (int i = 1; i <= count; i++)
            {
                // The (i - 1) term skips the separators already inserted to the right. For
                // 1234567, count is 2: inserting at 4 gives 1234,567, then inserting at 8-6-1=1
                // gives 1,234,567.
                int index = s.Length - 3 * i - (i - 1);
                s = s.Insert(index, spliter);
            }
        }

        return s;
    }
    /// <summary>
    /// 提取配置中的数字
    /// </summary>
    public static List<int> SpiltConfigNumber(string s, string spliter = ",")
    {
        // An empty separator falls back to a comma. Entries that are not plain digits are dropped,
        // so 1,,2,a,-3 yields [1, 2].
        string[] splitArray = s.Split(new string[] { string.IsNullOrEmpty(spliter) ? "," : spliter }, StringSplitOptions.None);

        List<int> nums = new List<int>();

        for (int i = 0; i < splitArray.Length; i++)
        {
            if (CheckIsNumber(splitArray[i]))
            {
                nums.Add(int.Parse(splitArray[i]));
            }
        }
        return nums;
    }
    /// <summary>
    /// 数字滚动
    /// </summary>
    public static IEnumerator RollNumLableAnimation(UILabel label, int from, int to, string stateStr = "", string endStr = "", Action onOver = null, float allTime = 1.7f)
    {
        float time = allTime;
        // The rate is per second: going from 0 to 170 over 1.7 seconds adds 100 each second.
        float offset = (to - from) / time;
        float cur = from;

        while (time > 0)
        {
            cur += offset * Time.deltaTime;
            label.text = stateStr + NumberProcess((int)Math.Abs(cur)) + endStr;
            yield return new WaitForEndOfFrame();
            time -= Time.deltaTime;

        }
        // Frame steps rarely land exactly on the target, so the final value is written directly.
        label.text = stateStr + NumberProcess(Math.Abs(to)) + endStr;
        if (onOver != null)
        {
            onOver();
        }
    }


    public static IEnumerator RollSliderAnimation(UISlider slider, float addValue, float sliderValue, float sliderMaxValue, Action onOver = null, float m_time = 1.7f)
    {
        float time = m_time;
        float offset = addValue / time;
        float m_current = sliderValue;
        while (time > 0)
        {
            m_current += offset * Time.deltaTime;
            // The value is divided by the maximum: starting at 20 and adding 30 with a maximum of
            // 100 moves the fill from 0.2 to 0.5.
            slider.value = m_current / sliderMaxValue;
            yield return new WaitForEndOfFrame();
            AudioManager.Instance.PlaySoundOnce("ui_exp", 1f);
            time -= Time.deltaTime;

        }
        slider.value = (sliderValue + addValue) / sliderMaxValue;
        if (onOver != null)
        {
            onOver();
        }
    }

    public static bool CheckIsNumber(string _s)
    {
        // Matches one or more digits and nothing else, so an empty string or a sign fails.
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^\d+$");
        if (regex.IsMatch(_s))
        {
            return true;
        }
        return false;
    }
}
