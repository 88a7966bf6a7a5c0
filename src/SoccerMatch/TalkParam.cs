/*
 * Names the bracketed placeholder tokens in commentary text for the active and passive player and
 * team, the leading and trailing team, the strong and weak team, the current score, the skill name
 * and the shot distance.
 */
using UnityEngine;

namespace SoccerMatch
{
    //解说词的变量名
    public class TalkParam
    {
        public const string ActivePlayer = "【主动球员】";

        public const string PassivityPlayer = "【被动球员】";

        public const string ActiveTeam = "【主动队伍】";

        public const string PassivityTeam = "【被动队伍】";

        public const string ForwardTeam = "【领先队伍】";

        public const string BackwardTeam = "【落后队伍】";

        public const string CurrentScore = "【当前比分】";

        public const string SkillName = "【技能名】";

        public const string StrongTeam = "【强队】";

        public const string WeakTeam = "【弱队】";

        public const string ShootDistance = "【射门距离】";
    }
}
