/*
 * Loads the commentary event table from XML into a dictionary keyed by event id, and looks events
 * up by that id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SoccerMatch
{
    public class Data_Events
    {
        private static Dictionary<uint, EventItem> evtList;
        public static void Load(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            XmlNodeList nodelist = doc.DocumentElement.SelectNodes("item");
            // Each Load builds a new dictionary, discarding rows from any earlier load.
            evtList = new Dictionary<uint, EventItem>(nodelist.Count);
            for (int i = 0; i < nodelist.Count; i++)
            {
                XmlNode node = nodelist[i];
                EventItem item = new EventItem();

                // The evt, type, p1 and p0 attributes are required. A missing one or a non-numeric
                // value throws, leaving evtList holding only the rows read so far.
                item.Id = uint.Parse(node.Attributes["evt"].Value);
                item.type = int.Parse(node.Attributes["type"].Value);
                item.probility = int.Parse(node.Attributes["p1"].Value);
                item.priority = int.Parse(node.Attributes["p0"].Value);

                if (node.Attributes["next"] != null)
                    item.next = uint.Parse(node.Attributes["next"].Value);
                else
                    item.next = 0;
                // Indexer assignment lets a duplicate evt id replace the earlier row instead of
                // throwing.
                evtList[item.Id] = item;
            }
        }

        public static EventItem getEvent(uint id)
        {
            if (evtList.ContainsKey(id))
            {
                return evtList[id];
            }
            return null;
        }
    }
} 
