/*
 * Screens player-entered text (nicknames) against a list of banned words. LoadTextRes reads the
 * list from the text asset config/unsafetext, one word per line; with no asset every text
 * passes. IsUnSafe is true when the text contains any listed word, ignoring case.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnSafeTextCheck
{
    public const string ResName = "config/unsafetext";

    private static readonly List<string> words = new List<string>();

    public static void LoadTextRes()
    {
        words.Clear();
        TextAsset asset = Singleton<ResMgr>.Instance.GetObj(ResName, true) as TextAsset;
        if (asset == null)
        {
            Debuger.LogWarning("UnSafeTextCheck: no word list at " + ResName);
            return;
        }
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
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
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
