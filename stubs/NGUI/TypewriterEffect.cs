// Stand-in for NGUI's TypewriterEffect: reveals its label's text a few characters at a time, then runs onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public static TypewriterEffect current;

    public int charsPerSecond = 20;
    public float delayOnPeriod;
    public float delayOnNewLine;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private UILabel mLabel;
    private string mFullText = "";
    private int mOffset;
    private float mNextChar;
    private bool mReset = true;
    private bool mActive;

    public void ResetToBeginning()
    {
        if (mActive && !mReset && mLabel != null && mLabel.text == mFullText.Substring(0, mOffset))
        {
            mLabel.text = mFullText;
        }
        mReset = true;
        mActive = true;
        mNextChar = 0f;
        mOffset = 0;
        Update();
    }

    public void Finish()
    {
        if (!mActive)
        {
            return;
        }
        mActive = false;
        if (!mReset)
        {
            mOffset = mFullText.Length;
            mLabel.text = mFullText;
        }
        RunFinished();
    }

    private void OnEnable()
    {
        mReset = true;
        mActive = true;
    }

    private void OnDisable()
    {
        Finish();
    }

    private void Update()
    {
        if (!mActive)
        {
            return;
        }
        if (mReset)
        {
            mOffset = 0;
            mReset = false;
            mLabel = GetComponent<UILabel>();
            mFullText = mLabel != null ? mLabel.text : "";
            mNextChar = Time.time;
            if (mLabel != null)
            {
                mLabel.text = "";
            }
        }
        if (mLabel == null)
        {
            mActive = false;
            return;
        }
        float now = Time.time;
        float step = charsPerSecond > 0 ? 1f / charsPerSecond : 0f;
        while (mOffset < mFullText.Length && mNextChar <= now)
        {
            mOffset = SkipTags(mFullText, mOffset);
            if (mOffset >= mFullText.Length)
            {
                break;
            }
            char c = mFullText[mOffset];
            mOffset = SkipTags(mFullText, mOffset + 1);
            float delay = step;
            if (c == '.' || c == '!' || c == '?' || c == '。' || c == '！' || c == '？')
            {
                delay += delayOnPeriod;
            }
            else if (c == '\n')
            {
                delay += delayOnNewLine;
            }
            mNextChar += delay;
        }
        mLabel.text = mFullText.Substring(0, mOffset);
        if (mOffset >= mFullText.Length)
        {
            mActive = false;
            RunFinished();
        }
    }

    // Color and style codes such as [ff0000], [-], [b] and [/b] appear at once, not letter by letter.
    private static int SkipTags(string text, int offset)
    {
        while (offset < text.Length && text[offset] == '[')
        {
            int end = text.IndexOf(']', offset);
            // Only the listed style codes and hex colors are skipped here. Any other bracketed
            // code, such as a [url=...] link tag, is typed out letter by letter, whereas NGUI's
            // TypewriterEffect skips every symbol its text parser recognizes.
            if (end < 0 || end - offset > 8 || !IsTag(text.Substring(offset + 1, end - offset - 1)))
            {
                break;
            }
            offset = end + 1;
        }
        return offset;
    }

    private static bool IsTag(string body)
    {
        if (body == "-" || body == "b" || body == "/b" || body == "i" || body == "/i" || body == "u" || body == "/u" || body == "s" || body == "/s" || body == "sub" || body == "/sub" || body == "sup" || body == "/sup" || body == "c" || body == "/c")
        {
            return true;
        }
        if (body.Length != 6 && body.Length != 8)
        {
            return false;
        }
        foreach (char ch in body)
        {
            if (!Uri.IsHexDigit(ch))
            {
                return false;
            }
        }
        return true;
    }

    private void RunFinished()
    {
        TypewriterEffect before = current;
        current = this;
        try
        {
            EventDelegate.Execute(onFinished);
        }
        finally
        {
            current = before;
        }
    }
}
