/*
 * Numbers the match sound events that are passed to MatchAudio.PlayMatchSound as event ids, from
 * crowd noise and ball contacts to referee whistles and crowd reactions.
 */
namespace SoccerMatch
{
    /// <summary>
    /// The values are uint so they match the uint keys of Data_SoundEvents. A new constant needs a
    /// row with the same evt in the sound-event table, because PlayMatchSound reads that row's type
    /// to choose a channel. It also needs a clip id from conditions.getSound before anything plays.
    /// </summary>
    public class SoundEvent
    {
        //观众声
        public const uint AUDIENCE = 1;
        //传球声
        public const uint PASS = 2;
        //金属摩擦的声音
        public const uint TAKEPASS_GROUND = 3;
        //球打胸口的声音
        public const uint TAKEPASS_CHEST = 4;
        //头球撞击声
        public const uint TAKEPASS_HEADER = 5;
        //铲球声
        public const uint TACKLE_SLIDE = 6;
        //冲撞碰撞声
        public const uint FAIRCHARGE = 7;
        //射门声
        public const uint SHOOT = 8;
        //头球射门
        public const uint SHOOT_HEADER = 9;
        //扑救
        public const uint SAVED = 10;
        //接球
        public const uint CATCH = 11;
        //球员倒地
        public const uint BODYFALL = 12;
        //运球
        public const uint DRIBBLE = 13;
        //开球哨声
        public const uint WHISTLING_KICKOFF = 14;
        //中场开始哨声
        public const uint WHISTLING_HALFTIME = 15;
        //终场哨声
        public const uint WHISTLING_END = 16;
        //侵犯声
        public const uint WHISTLING_FOUL = 17;
        //进球哨声
        public const uint WHISTLING_GOAL = 18;
        //角球哨声
        public const uint WHISTLING_CORNER = 19;
        //抢断声
        public const uint AUDIENCE_STEAL = 20;
        //过人声
        public const uint AUDIENCE_THROUGH = 21;
        //被断球
        public const uint AUDIENCE_BESTEAL = 22;
        //红黄卡
        public const uint AUDIENCE_BECARD = 23;
        //射偏
        public const uint AUDIENCE_BESHOT1 = 24;
        //射歪
        public const uint AUDIENCE_BESHOT2 = 25;
        //换人声
        public const uint AUDIENCE_SUBSTITUTION = 26;
        //扑得漂亮
        public const uint AUDIENCE_SAVED = 27;
        //挡出去
        public const uint AUDIENCE_BESAVED = 28;
        //射门失败
        public const uint AUDIENCE_SHOTLOSE = 29;
        //进球声音
        public const uint AUDIENCE_GOAL = 30;
    }
}
