/*
 * Loads the sound-event table, which MatchAudio uses to pick the channel for each sound event,
 * into a dictionary keyed by event id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SoccerMatch
{
    public class Data_SoundEvents
    {
        private static Dictionary<uint, SoundEventItem> evtList;
        public static void Load(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            XmlNodeList nodelist = doc.DocumentElement.SelectNodes("item");
            evtList = new Dictionary<uint, SoundEventItem>(nodelist.Count);
            for (int i = 0; i < nodelist.Count; i++)
            {
                XmlNode node = nodelist[i];
                SoundEventItem item = new SoundEventItem();

                item.Id = uint.Parse(node.Attributes["evt"].Value);
                // A row without a type attribute defaults to 1, which MatchAudio.PlayMatchSound
                // routes to PlayAudience.
                if (node.Attributes["type"] != null)
                    item.type = int.Parse(node.Attributes["type"].Value);
                else
                    item.type = 1;
                // A duplicate evt id overwrites the earlier row.
                evtList[item.Id] = item;
            }
        }

        /// <summary>
        /// Returns null for an id absent from the table.
        /// </summary>
        public static SoundEventItem getEvent(uint id)
        {
            if (evtList.ContainsKey(id))
            {
                return evtList[id];
            }
            return null;
        }
    }
} 
