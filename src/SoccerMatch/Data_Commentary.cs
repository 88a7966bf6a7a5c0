/*
 * Holds four commentary trigger tables loaded from XML, and picks the first row whose condition
 * codes match a game situation. Load parses the text and, by table number 1 to 4, fills one table
 * from the Comm children of the root. Each loader packs the row's codes into args in its own fixed
 * order, and a caller's beTest array must use that same order. getEvt1 to getEvt4 scan their table
 * with testMatch, where a zero code in a row acts as a wildcard, and fall back to a shared empty
 * trigger when nothing matches.
 */
using System;
using System.Xml;

//关于语音的配置
namespace SoccerMatch
{
    public class Data_Commentary
    {
        /// <summary>
        /// Each table stays null until Load is called with its number. Calling the matching getEvt
        /// before that throws NullReferenceException.
        /// </summary>
        private static TriggerItem[] evt1List;
        private static TriggerItem[] evt2List;
        private static TriggerItem[] evt3List;
        private static TriggerItem[] evt4List;

        /// <summary>
        /// Returned when no row matches, so callers get a non-null item whose EventId, Files and
        /// args are all null.
        /// </summary>
        private static TriggerItem ConstEvt = new TriggerItem();

        public static void Load(string text, int id)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            // An id other than 1 to 4 parses the text but stores nothing.
            if (id == 1)
                loadEvt1(doc);
            else if (id == 2)
                loadEvt2(doc);
            else if (id == 3)
                loadEvt3(doc);
            else if (id == 4)
                loadEvt4(doc);
        }

        private static void loadEvt1(XmlDocument doc)
        {
            XmlNodeList nodelist = doc.DocumentElement.SelectNodes("Comm");
            evt1List = new TriggerItem[nodelist.Count];
            for (int i = 0; i < nodelist.Count; i++)
            {
                XmlNode node = nodelist[i];
                // Every condition attribute is required and parsed as an integer. A missing or
                // non-numeric one throws and stops the load midway, leaving the rest of evt1List
                // null.
                int Event = int.Parse(node.Attributes["evt"].Value);
                int Strength = int.Parse(node.Attributes["Strength"].Value);
                int Competition = int.Parse(node.Attributes["Competition"].Value);
                int Weather = int.Parse(node.Attributes["Weather"].Value);
                int Attendance = int.Parse(node.Attributes["Attendance"].Value);
                int Score = int.Parse(node.Attributes["Score"].Value);

                TriggerItem item = new TriggerItem();
                item.EventId = node.Attributes["evt"].Value;
                if (node.Attributes["f"] == null)
                {
                    item.Files = null;
                }
                else
                {
                    // The f attribute is a comma-separated list of clip ids. No trimming is done,
                    // so spaces around commas stay part of the names.
                    item.Files = node.Attributes["f"].Value.Split(',');
                }
                // The order is event, competition, score, weather, strength, attendance, which
                // differs from the order the attributes are read above. beTest for getEvt1 must
                // follow this order.
                item.args = new int[] { Event, Competition, Score, Weather, Strength, Attendance };
                evt1List[i] = item;
            }
        }

        private static void loadEvt2(XmlDocument doc)
        {
            XmlNodeList nodelist = doc.DocumentElement.SelectNodes("Comm");
            evt2List = new TriggerItem[nodelist.Count];
            for (int i = 0; i < nodelist.Count; i++)
            {
                XmlNode node = nodelist[i];
                int evt = int.Parse(node.Attributes["evt"].Value);
                int dist = int.Parse(node.Attributes["dist"].Value);
                int action = int.Parse(node.Attributes["Action"].Value);
                int kickway = int.Parse(node.Attributes["Kickway"].Value);
                int actpos = int.Parse(node.Attributes["ActivePos"].Value);
                int passpos = int.Parse(node.Attributes["PasstivePos"].Value);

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
                // The order is event, distance, action, passive position, kick way, active
                // position.
                item.args = new int[] { evt, dist, action, passpos, kickway, actpos };
                evt2List[i] = item;
            }
        }
        private static void loadEvt3(XmlDocument doc)
        {
            XmlNodeList nodelist = doc.DocumentElement.SelectNodes("Comm");
            evt3List = new TriggerItem[nodelist.Count];
            for (int i = 0; i < nodelist.Count; i++)
            {
                XmlNode node = nodelist[i];
                int evt = int.Parse(node.Attributes["evt"].Value);
                int shotret = int.Parse(node.Attributes["Shot_Ret"].Value);
                int distance = int.Parse(node.Attributes["Distance"].Value);
                int action = int.Parse(node.Attributes["Action"].Value);
                int shotway = int.Parse(node.Attributes["Shot_Way"].Value);
                int Score = int.Parse(node.Attributes["Score"].Value);
                int Time = int.Parse(node.Attributes["Time"].Value);
                int Goal = int.Parse(node.Attributes["Goal"].Value);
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
                // The order is event, shot result, distance, shot way, goal, action, score, time.
                item.args = new int[] { evt, shotret, distance, shotway, Goal, action, Score, Time };
                evt3List[i] = item;
            }
        }
        private static void loadEvt4(XmlDocument doc)
        {
            XmlNodeList nodelist = doc.DocumentElement.SelectNodes("Comm");
            evt4List = new TriggerItem[nodelist.Count];
            for (int i = 0; i < nodelist.Count; i++)
            {
                XmlNode node = nodelist[i];
                int evt = int.Parse(node.Attributes["evt"].Value);
                int Score = int.Parse(node.Attributes["Score"].Value);
                int Time = int.Parse(node.Attributes["Time"].Value);
                int pp = int.Parse(node.Attributes["pp"].Value);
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
                // The order is event, score, time, pp.
                item.args = new int[] { evt, Score, Time, pp };
                evt4List[i] = item;
            }
        }

        public static TriggerItem getEvt1(int[] beTest)
        {
            return getEvt(beTest, evt1List);
        }

        public static TriggerItem getEvt2(int[] beTest)
        {
            return getEvt(beTest, evt2List);
        }

        public static TriggerItem getEvt3(int[] beTest)
        {
            return getEvt(beTest, evt3List);
        }

        public static TriggerItem getEvt4(int[] beTest)
        {
            return getEvt(beTest, evt4List);
        }

        /// <summary>
        /// Rows are tested in file order and the first match wins, so a more specific row must come
        /// before a broader one that has zeros in the same places.
        /// </summary>
        private static TriggerItem getEvt(int[] beTest, TriggerItem[] list)
        {
            for (int i = 0; i < list.Length; i++)
            {
                if (testMatch(beTest, list[i].args))
                {
                    return list[i];
                }
            }
            return ConstEvt;
        }

        public static bool testMatch(int[] beTest, int[] args)
        {
            // Only the first beTest.Length codes are compared. Extra codes in args are ignored,
            // and a beTest longer than args throws IndexOutOfRangeException.
            for (int j = 0; j < beTest.Length; j++)
            {
                // A zero in the row matches anything. For example, row {5, 0, 2} matches beTest
                // {5, 3, 2} because position 1 is skipped, but it fails {5, 3, 1} at position 2.
                if (args[j] == 0)
                    continue;
                else if (args[j] != beTest[j])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
