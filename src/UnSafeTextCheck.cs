/*
 * Screens player-entered text (nicknames) against a list of banned words. LoadTextRes reads the
 * list from the text asset config/unsafetext, one word per line. IsUnSafe is true when the
 * text contains any listed word, ignoring case.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnSafeTextCheck
{
    private static readonly List<string> words = new List<string>();

    public static void LoadTextRes()
    {
        words.Clear();
        TextAsset asset = Singleton<ResMgr>.Instance.GetObj("config/unsafetext", true) as TextAsset;
        foreach (string line in asset.text.Split('\n'))
        {
            string word = line.Trim();
            if (word.Length > 0)
            {
                words.Add(word);
            }
        }
    }

    public static bool IsUnSafe(string text)
    {
        foreach (string word in words)
        {
            if (text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return true;
            }
        }
        return false;
    }
}
