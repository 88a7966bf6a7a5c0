/*
 * Lists the animation ids that loop, such as idle or move, and tests one id against them. Most ids
 * appear with a partner equal to the id plus 10000, while 9000 to 9002 stand alone. IsLooping does
 * a linear Array.IndexOf search and is true only for an exact match.
 */
namespace Game
{
    public class AnimationLoopingInfo
    {
        /// <summary>
        /// 需要循环的动作，如待机，移动等
        /// </summary>
        public static int[] animationIDs = new int[]
	    {
		    9,
		    10009,
		    10,
		    10010,
		    11,
		    10011,
		    66,
		    10066,
		    67,
		    10067,
		    68,
		    10068,
		    69,
		    10069,
		    80,
		    10080,
		    81,
		    10081,
		    87,
		    10087,
		    88,
		    10088,
		    89,
		    10089,
		    90,
		    10090,
		    91,
		    10091,
		    92,
		    10092,
		    96,
		    10096,
		    97,
		    10097,
		    98,
		    10098,
		    101,
		    10101,
		    102,
		    10102,
		    123,
		    10123,
		    127,
		    10127,
		    128,
		    10128,
		    9000,
		    9001,
		    9002
	    };
        public AnimationLoopingInfo()
        {
        }
        /// <summary>
        /// 判断动作是否循环动作
        /// </summary>
        /// <param name="animationId"></param>
        /// <returns></returns>
        public static bool IsLooping(int animationId)
        {
            return System.Array.IndexOf<int>(animationIDs, animationId) >= 0;
        }
    }
}
