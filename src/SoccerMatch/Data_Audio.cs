/*
 * Loads two XML tables of audio clip entries, sound effects and commentary lines, from the item
 * children of the root element, and finds an entry by its string id with a linear scan. Each load
 * call replaces its whole table, and the matching lookup needs that load to have run first.
 */
using System;
using System.Linq;
using System.Xml;

namespace SoccerMatch
{ 
    public class Data_Audio
    {
        private static AudioItem[] commentaryList;
        private static AudioItem[] soundList;

        public static void LoadSound(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            XmlNodeList nodelist = doc.DocumentElement.SelectNodes("item");
            // Sized to every item node. A node with no attributes is skipped in load and leaves a
            // null slot at its index.
            soundList = new AudioItem[nodelist.Count];
            load(nodelist, soundList);
        }

        public static void LoadCommentary(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            XmlNodeList nodelist = doc.DocumentElement.SelectNodes("item");
            commentaryList = new AudioItem[nodelist.Count];
            load(nodelist, commentaryList);
        }

        private static void load(XmlNodeList nodelist, AudioItem[] list)
        {
            for (int i = 0; i < nodelist.Count; i++)
            {
                XmlNode node = nodelist[i];
                if (node.Attributes.Count <= 0)
                    continue;
                AudioItem item = new AudioItem();
                // The id and f attributes are required when any attribute is present. txt is
                // optional, and without it Txt stays null.
                item.Id = node.Attributes["id"].Value;
                item.File = node.Attributes["f"].Value;
                if (node.Attributes["txt"] != null)
                    item.Txt = node.Attributes["txt"].Value;
                list[i] = item;
            }
        }

        public static AudioItem getCommentary(string id)
        {
            // Returns the first entry whose Id equals id by ordinal comparison, or null when none
            // does. The null slots of items without attributes are passed over.
            for (int i = 0; i < commentaryList.Length; i++)
            {
                AudioItem item = commentaryList[i];
                if (item != null && string.Equals(item.Id, id))
                {
                    return item;
                }
            }
            return null;
        }

        public static AudioItem getSound(string id)
        {
            for (int i = 0; i < soundList.Length; i++)
            {
                AudioItem item = soundList[i];
                if (item != null && string.Equals(item.Id, id))
                {
                    return item; 
                } 
            }
            return null;
        }
    }
}
