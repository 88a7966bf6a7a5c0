/*
 * Builds, once per run, static lists of the numeric condition codes declared as public static
 * fields on the nested types of AudioCondition, one list per condition: action, weather,
 * competition, distance, goal, kick way, score, shot result, shot way, strength, time, player
 * position and attendance, each beside a list of the fields' names. The static constructor fills
 * every list by reflection before any member of the class can be read, so callers only ever see
 * populated lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

namespace SoccerMatch
{
    public class CommentaryData
    {
        /// <summary>
        /// Id lists hold field values in the order reflection returns them, which is not tied to
        /// declaration order, so code should look values up rather than rely on index positions.
        /// </summary>
        public static List<uint> actions = new List<uint>();
        public static List<string> actionNames = new List<string>();
        public static List<uint> competitions = new List<uint>();
        public static List<string> competitionNames = new List<string>();
        public static List<uint> distances = new List<uint>();
        public static List<string> distanceNames = new List<string>();
        public static List<uint> goals = new List<uint>();
        public static List<string> goalNames = new List<string>();
        public static List<uint> kickways = new List<uint>();
        public static List<string> kickwayNames = new List<string>();
        public static List<uint> scores = new List<uint>();
        public static List<string> scoreNames = new List<string>();
        public static List<uint> shotret = new List<uint>();
        public static List<string> shotretNames = new List<string>();
        public static List<uint> shotway = new List<uint>();
        public static List<string> shotwayNames = new List<string>();
        public static List<uint> strength = new List<uint>();
        public static List<string> strengthNames = new List<string>();
        public static List<uint> matchtime = new List<uint>();
        public static List<string> matchtimeNames = new List<string>();
        public static List<uint> weather = new List<uint>();
        public static List<string> weatherNames = new List<string>();
        public static List<uint> activePos = new List<uint>();
        public static List<string> activePosNames = new List<string>();
        public static List<uint> passtivePos = new List<uint>();
        public static List<string> passtivePosNames = new List<string>();
        public static List<uint> attendance = new List<uint>();
        public static List<string> attendanceNames = new List<string>();

        /// <summary>
        /// The field initializers above run before this body, so each list exists before initFields
        /// appends to it. The constructor runs only once, so later access never adds duplicate
        /// entries.
        /// </summary>
        static CommentaryData()
        {
            initFields(typeof(AudioCondition.Action), actions, actionNames);
            initFields(typeof(AudioCondition.Weather), weather, weatherNames);
            initFields(typeof(AudioCondition.Competition), competitions, competitionNames);
            initFields(typeof(AudioCondition.Distance), distances, distanceNames);
            initFields(typeof(AudioCondition.Goal), goals, goalNames);
            initFields(typeof(AudioCondition.KickWay), kickways, kickwayNames);
            initFields(typeof(AudioCondition.Score), scores, scoreNames);
            initFields(typeof(AudioCondition.Shoot_Result), shotret, shotretNames);
            initFields(typeof(AudioCondition.Shoot_Way), shotway, shotwayNames);
            initFields(typeof(AudioCondition.Strength), strength, strengthNames);
            initFields(typeof(AudioCondition.Time), matchtime, matchtimeNames);
            initFields(typeof(AudioCondition.ActivePostion), activePos, activePosNames);
            initFields(typeof(AudioCondition.PasstivePosition), passtivePos, passtivePosNames);
            initFields(typeof(AudioCondition.Attendance), attendance, attendanceNames);
        }

        private static void initFields(System.Type type, List<uint> idlist, List<string> namelist)
        {
            // Only public static fields are read, which includes const fields. A type with no such
            // fields adds nothing.
            FieldInfo[] infos = type.GetFields(BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo info in infos)
            {
                // Unboxing to uint requires each field to be declared as uint. A field of any
                // other type throws InvalidCastException here, which fails the static constructor
                // and leaves the whole class unusable.
                idlist.Add((uint)info.GetValue(null));
                namelist.Add(info.Name);
            }
        }

        public static string getEvtName(uint evtid)
        {
            return "";
        }
    }
}
