/*
 * Plain holders for rows of the event, sound-event, trigger and audio tables. TriggerItem.args is
 * ordered by whichever loader filled it, and a zero entry there matches any value.
 */
namespace SoccerMatch
{
    //事件条目
    public sealed class EventItem
    {
        public uint Id;
        public string name;
        public int type;
        /// <summary>
        /// Read from the p1 attribute, while priority comes from p0.
        /// </summary>
        public int probility;
        public int priority;
        /// <summary>
        /// Zero when the row has no next attribute.
        /// </summary>
        public uint next;
    }

    //声音的事件
    public sealed class SoundEventItem
    {
        public uint Id;
        public string name;
        public int type; //1：观众1，2：球2，3：球员（点球时的声音），4：主裁，5：当前解说员
    }

    //触发方式，
    public sealed class TriggerItem
    {
        //事件ID（如1，2，3，4...）
        public string EventId;

        //文件名（可能包含球队进球应援，球员进球应援等）
        public string[] Files;

        //触发事件参数（包含）具体意义参照"解说生成规则.xlsx"
        public int[] args;
    }

    //解说音资索引信息
    public sealed class AudioItem
    {
        //解说窗口文件ID（如S008, S009, C001, ...）
        public string Id;
        //解说语音文件名
        public string File;
        //解说窗口显示文字
        public string Txt;
    }
}
