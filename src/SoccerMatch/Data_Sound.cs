/*
 * Loads the match sound trigger table from XML, and finds the first row matching a situation's
 * event, distance and action codes.
 */
using System;
using System.Xml;

namespace SoccerMatch
{
    public class Data_Sound
    {
        private static TriggerItem[] triggerList;

        public static void Load(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            XmlNodeList nodelist = doc.DocumentElement.SelectNodes("Comm");
            triggerList = new TriggerItem[nodelist.Count];
            for (int i = 0; i < nodelist.Count; i++)
            {
                XmlNode node = nodelist[i];
                // evt, Distance and Action are required integers. A missing or non-numeric one
                // throws during the load.
                int evt = int.Parse(node.Attributes["evt"].Value);
                int dist = int.Parse(node.Attributes["Distance"].Value);
                int action = int.Parse(node.Attributes["Action"].Value);

                TriggerItem item = new TriggerItem();
                item.EventId = node.Attributes["evt"].Value;
                if (node.Attributes["f"] == null)
                {
                    item.Files = null;
                }
                else
                {
                    item.Files = node.Attributes["f"].Value.Split(',');
                }
                // The beTest passed to getTrigger must use this order: event, distance, action.
                item.args = new int[] { evt, dist, action };
                triggerList[i] = item;
            }
        }

        /// <summary>
        /// Uses the same zero-as-wildcard rule as Data_Commentary.testMatch, with the first match
        /// winning, but returns null rather than a placeholder when no row fits.
        /// </summary>
        public static TriggerItem getTrigger(int[] beTest)
        {
            for (int i = 0; i < triggerList.Length; i++)
            {
                if (Data_Commentary.testMatch(beTest, triggerList[i].args))
                {
                    return triggerList[i];
                }
            }
            return null;
        }
    }
}
