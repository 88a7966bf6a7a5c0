/*
 * Parses animation timing entries from XML into one static table keyed by ID and hands callers
 * copies of them; it also declares plain holders for per-frame root and ball data. Load fills the
 * table once, GetActionByID and GetActionByName look entries up, and Unload empties the table so
 * that a later Load parses again.
 */
using System.Collections;
using System.Collections.Generic;
using GCore;
using UnityEngine;
using Mono.Xml;
using System.Globalization;

namespace RennoTro
{
    public class AnimationUserDefinedInfo
    {
        public string Name = string.Empty;
        // it should be round to stage frame
        public float KeyTime = 0.0f;
        public float KeyTime2 = 0.0f;
        public float OverTime = 0.0f;
        public int ID;

        public AnimationUserDefinedInfo(int id, string name, float keytime, float keytime2, float overtime)
        {
            ID = id;
            Name = name;
            KeyTime = keytime;
            KeyTime2 = keytime2;
            OverTime = overtime;
        }

        public AnimationUserDefinedInfo Clone()
        {
            return new AnimationUserDefinedInfo(ID, Name, KeyTime, KeyTime2, OverTime);
        }
    }


    // get frame data from table
    // the ball position and [rotating] each frame (30 frames/second)
    // the (IK nodes) position and rotating each frame
    // merge those data to AnimationFrameData
    public class AnimationFrameData
    {
        // 按绝对坐标系鼡的Y轴角度偏转（）
        public float RootAngle;

        // 按绝对坐标系来看（非局部坐标系）
        public Vector3 RootPosition;

        public Vector3 BallPos;
    }

    public class AnimationData
    {
        public int ID;
        public List<AnimationFrameData> Frames;

        public AnimationData(int id)
        {
            ID = id;
            Frames = new List<AnimationFrameData>();
        }
    }

    public class AnimationDataLoader
    {
        static Dictionary<int, AnimationUserDefinedInfo> _actionDict = new Dictionary<int, AnimationUserDefinedInfo>();

        public static void Load(string text)
        {
            // A second Load, even with different text, is ignored until Unload has cleared the
            // table.
            if (_actionDict.Count> 0)
                return;
            // Entry 0 is always added first, so an XML element with ID 0, or any repeated ID,
            // makes Dictionary.Add throw.
            _actionDict.Add(0, new AnimationUserDefinedInfo(0,string.Empty,0.0f,0.0f,0.0f));
            SecurityParser sp = new SecurityParser();
            sp.LoadXml(text);
            System.Security.SecurityElement ele = sp.ToXml();
            ArrayList childes = ele.Children;

            foreach (System.Security.SecurityElement e in childes)
            {
                // Elements with no ID are skipped. An element that has an ID but lacks Name,
                // KeyTime1, KeyTime2 or OverTime throws when ToString is called on the missing
                // attribute.
                if (e.Attributes == null || e.Attributes["ID"] == null)
                    continue;
                int id = int.Parse(e.Attributes["ID"].ToString());
                string name = e.Attributes["Name"].ToString();
                // The value is divided by 24, scaled to milliseconds, and rounded to a whole
                // millisecond by adding 0.5 before the int cast; it becomes seconds again below.
                // For example, 10 gives 416.67 + 0.5, which is cast to 417 and stored as 0.417.
                float keytime = (int)(float.Parse(e.Attributes["KeyTime1"].ToString(), CultureInfo.InvariantCulture) / 24f * 1000f + 0.5f);
                float keytime2 = (int)(float.Parse(e.Attributes["KeyTime2"].ToString(), CultureInfo.InvariantCulture) / 24f * 1000f + 0.5f);
                float overtime = (int)(float.Parse(e.Attributes["OverTime"].ToString(), CultureInfo.InvariantCulture) / 24f * 1000f + 0.5f);
                AnimationUserDefinedInfo info = new AnimationUserDefinedInfo(id, name, keytime / 1000f, keytime2 / 1000f, overtime / 1000f);
                _actionDict.Add(id, info);
            }
        }

        public static void Unload()
        {
            _actionDict.Clear();
        }

        public static AnimationUserDefinedInfo GetActionByID(int id)
        {
            // IDs above 10000 map onto the same table, so 10005 returns entry 5; 10000 itself is
            // not shifted.
            if (id > Game.AnimationHelper.MirrorOffset)
            {
                id -= Game.AnimationHelper.MirrorOffset;
            }
            if (_actionDict.ContainsKey(id))
            {
                // Returns a clone, so changes the caller makes never reach the table.
                return _actionDict[id].Clone();
            }
            return null;
        }

        public static AnimationUserDefinedInfo GetActionByName(string name)
        {
            // Linear scan that returns the first entry whose name matches; the seeded entry 0 has
            // an empty name.
            foreach (KeyValuePair<int, AnimationUserDefinedInfo> pair in _actionDict)
            {
                if (pair.Value.Name == name)
                {
                    return pair.Value.Clone();
                }
            }
            return null;
        }

        public static Dictionary<int, AnimationUserDefinedInfo> GetAllActions()
        {
            // Returns the live dictionary, not a copy, so edits made through it change what later
            // lookups see.
            return _actionDict;
        }
    }
}
