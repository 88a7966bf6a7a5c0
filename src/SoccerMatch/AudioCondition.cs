/*
 * Defines AudioCondition, groups of 1-based uint codes for each match situation that commentary
 * lookups are keyed on. CommentaryConditions keeps 0-based indexes and adds one to each before a
 * lookup, so its index n matches code n+1 here. For example, scoreIndex 5 becomes 6, which is
 * DROP1. The groups hold constants only, and AudienceBg compares shot results against
 * Shoot_Result.GOAL.
 */
using UnityEngine;

namespace SoccerMatch
{
	public class AudioCondition{
		/// <summary>
		/// League strength uses 1 to 3 and cup strength uses 4, and Reset's strengthIndex of 3
		/// becomes 4 after the shift.
		/// </summary>
		public class Strength{
			// 联赛强弱
			public const uint ABOVE10 = 1;
			public const uint ABOVE50 = 2;
			public const uint ABOVE100 = 3;
			// 杯赛强弱
			public const uint ABOVE0 = 4;
		}
		
		/// <summary>
		/// updateCompetition maps round 1 to LEAGUES_FIRST, round 14 to CUP_FINAL and every other
		/// round to COMPETITION, and it never produces the other codes.
		/// </summary>
		public class Competition{
			public const uint LEAGUES_FIRST = 1;	//联赛第一场
			public const uint LEAGUES_LAST = 2;		//联赛最后场
			
			public const uint CUP_QUARTERFINAL = 3;	//杯赛1/4决赛
			public const uint CUP_SEMIFINAL = 4;	//杯赛半决赛
			public const uint CUP_FINAL = 5;		//杯赛决赛
			
			public const uint COMPETITION = 6; //普通比赛
		}
		
		public class Weather{
			// 天气
			public const uint SUNNY = 1;	//晴天
			public const uint RAIN = 2;		//雨天
			public const uint SNOW = 3;		//雪天
			public const uint HOT = 4;		//炎热
		}
		
		public class Attendance {
			// 球员上座率
			public const uint HIGH = 1;   //高
			public const uint MIDDLE = 2; //中
			public const uint LOW = 3;    //低
		}
		
		public class Action{
			// 评分级别
			public const uint GOOD = 1;     //好
			public const uint COMMON = 2;   //一般
			public const uint BAD = 3;      //差
		}
		
		/// <summary>
		/// The active and passive position groups share the same numbering.
		/// </summary>
		public class ActivePostion{
			// 主动球员场上位置
			public const uint FRONTFIELD = 1;  //前场
			public const uint MIDFIELD = 2;    //中场
			public const uint BACKFIELD = 3;   //后场
			public const uint ATLEFT = 4;      //左路
			public const uint ATRIGHT = 5;     //右路
			public const uint INPENALTYAREA_OPPOSITE = 6; //对方禁区
			public const uint INPENALTYAREA_OWN = 7;      //自己禁区
		}
		
		public class PasstivePosition{
			// 被动球员场上位置
			public const uint FRONTFIELD = 1;     //前场
			public const uint MIDFIELD = 2;       //中场
			public const uint BACKFIELD = 3;      //后场
			public const uint ATLEFT = 4;         //左路
			public const uint ATRIGHT = 5;        //右路
			public const uint INPENALTYAREA_OPPOSITE = 6; //对方禁区
			public const uint INPENALTYAREA_OWN = 7;      //自己禁区
		}
		/// <summary>
		/// updateShotRet subtracts one from these codes, so the shift at lookup restores the
		/// original value.
		/// </summary>
		public class Shoot_Result{
			// 射门结果
			public const uint CATCHED = 1;    //接住球
			public const uint GOAL = 2;       //进球了
			public const uint GOALBEAM = 3;   //命中横梁
			public const uint GOALPOST = 4;   //中门柱
			public const uint SAVED = 5;      //扑出
			public const uint SHOTASIDE = 6;  //射偏
			public const uint SHOTHIGH = 7;   //高过横梁
			public const uint OTHERGOAL = 8;  //守门员失误
		}
		public class Shoot_Way{
			// 射门方式
			public const uint GROUND = 1;   //地面球
			public const uint VOLLEY = 2;   //凌空
			public const uint BICYCLE = 3;  //倒钩
			public const uint LOBBING = 4;  //吊射
			public const uint AGAIN = 5;    //补射
			public const uint HEAD = 6;     //头球
		}
		/// <summary>
		/// updateScore sets 1 for any tie and 2 to 8 by goal difference, and it never sets the 0:0
		/// code, which comes from Reset's index 0.
		/// </summary>
		public class Score{
			// 比分
			public const uint DRAW0TO0 = 1;    //0比0平
			public const uint DRAW = 2;        //其他平局
			public const uint LEAD1 = 3;       //领先1球
			public const uint LEAD2 = 4;       //领先2球
			public const uint LEAD3 = 5;       //领先3球或者更多
			public const uint DROP1 = 6;       //落后1球
			public const uint DROP2 = 7;       //落后2球
			public const uint DROP3 = 8;       //落后3球或者更多
		}
		/// <summary>
		/// Each code here equals the matching AudioEvent time-mark id minus 12.
		/// </summary>
		public class Time{
			// 上下半场15分钟事件来临时time
			public const uint HALFTIME_FIRST_15MINPAST = 1; //上半场过15分钟
			public const uint HALFTIME_FIRST_30MINPAST = 2; //上半场过30分钟
			public const uint HALFTIME_FIRST_40MINPAST = 3; //上半场过40分钟
			public const uint HALFTIME_FIRST_INJURYTIME = 4; //上半场伤停补时出现
			public const uint HALFTIME_SECOND_15MINPAST = 5; //下半场过15分钟
			public const uint HALFTIME_SECOND_30MINPAST = 6; //下半场过30分钟
			public const uint HALFTIME_SECOND_40MINPAST = 7; //下半场过40分钟
			public const uint HALFTIME_SECOND_INJURYTIME = 8; //下半场伤停补时出现
		}
		
		public class Count{
			// 射门次数
			public const uint FIRST = 1;     //1次
			public const uint SECOND = 2;    //2次
			public const uint THIRD = 3;     //3次
			public const uint MANYTIMES = 4; //4次或多于4次
		}
		
		/// <summary>
		/// updateGoals folds three or more goals into HATTRICK.
		/// </summary>
		public class Goal{
			// 进球次数
			public const uint FIRST = 1;     //1次
			public const uint BOUBLE = 2;    //2次
			public const uint HATTRICK = 3;  //3次
		}
		
		public class PasstivePlayer{
			// 被动球员名字
			public const uint ADLER = 1; //阿德勒
			public const uint ALABA = 2; //艾尔巴
			public const uint ALBA = 3;  //阿尔巴
		}
		
		/// <summary>
		/// updateDistance gives index 0 for long and 1 for short, and these shift to the codes
		/// here.
		/// </summary>
		public class Distance{
			// 射门局部事件射门距离，分为远近
			public const uint LONG = 1;  //远
			public const uint SHORT = 2; //近
		}
		
		/// <summary>
		/// updateKickway yields CHEST for a chest stop and GROUND for sliding tackles and foot
		/// stops.
		/// </summary>
		public class KickWay{
			public const uint CHEST = 1; 
			public const uint GROUND = 2;
			public const uint HEADER = 3;
			public const uint VOLLEY = 4; 
			public const uint OTHERWAY = 5; 
		}
	}
}
