/*
 * Lists the event ids that drive commentary, grouped by range: 1 to 20 for match-wide moments, 101
 * to 111 for passing and defending, 201 to 209 for shots, and 301 to 317 for set pieces, cards,
 * injuries and substitutions. getAudio looks each id up in Data_Events and places it unshifted as
 * the first entry of every condition array. The numbers therefore act as lookup keys and carry no
 * ordering.
 */
namespace SoccerMatch 
{
	/// <summary>
	/// The ids are uint to fit getAudio's eventId parameter and the next id it hands back.
	/// </summary>
	public class AudioEvent
	{
		#region Overall
		public const uint INGAMESCENE1 = 1;
		public const uint INGAMESCENE2 = 2;
		public const uint PLAYERSENTER1 = 3;
		public const uint PLAYERSENTER2 = 4;
		public const uint STARTINGLINEUP = 5;
		public const uint SHAKEHANDS = 6;
        public const uint HALFTIME_FIRST_START = 7; //上半场开始
        public const uint HALFTIME_SECOND_START = 8;//下半场开始
		public const uint KICKOFF = 9;
		public const uint HALFTIME = 10;
		public const uint MATCHEND = 11;
		public const uint PENALTYSHOOTOUT = 12;
		/// <summary>
		/// Time-mark events 13 to 20 follow the order of AudioCondition.Time codes 1 to 8, offset
		/// by 12.
		/// </summary>
		public const uint HALFTIME_FIRST_15MINPAST = 13;
		public const uint HALFTIME_FIRST_30MINPAST = 14;
		public const uint HALFTIME_FIRST_40MINPAST = 15;
		public const uint HALFTIME_FIRST_INJURYTIME = 16;
		public const uint HALFTIME_SECOND_15MINPAST = 17;
		public const uint HALFTIME_SECOND_30MINPAST = 18;
		public const uint HALFTIME_SECOND_40MINPAST = 19;
		public const uint HALFTIME_SECOND_INJURYTIME = 20;
		#endregion
		#region Pass
		// 传球
		public const uint PASS = 101;
		// 接球
		public const uint TAKEPASS = 102;
		// 个人突破
		public const uint BREAKTHROUGH = 103;
		// 防守拦截
		public const uint TACKLE_BLOCK = 104;
		// 防守铲球
		public const uint TACKLE_SLIDE = 105;
		// 解围
		public const uint CLEARANCE = 106;
		// 拦截传球的解说
		public const uint INTERCEPT = 107;
		// 方法头球
		public const uint FLYINGHEADER = 108;
		// 犯规
		public const uint FAIRCHARGE = 109;
		// 射门-单刀
		public const uint SINGLEBALL = 110;
		// 搏较冲撞
		public const uint PUSHANDRUN = 111;
		
		#endregion
		#region Shoot
		// 射门动作
		public const uint SHOOT = 201;
		// 守门员扑救
		public const uint KEEPER_RUSHING = 202;
		// 守门员扑救总结性的解说
		public const uint KEEPER_SAVED_01 = 203;
		// 守门员扑救总结性的解说
		public const uint KEEPER_SAVED_02 = 204;
		// 比赛射门结果触发解说
		public const uint SHOOT_RESULT = 205;
		// 射偏的解说
		public const uint SHOOT_RESULT_COMMENT_01 = 206;
		// 高出横梁的解说
		public const uint SHOOT_RESULT_COMMENT_02 = 207;
		// 乌龙球
		public const uint OWNGOAL = 208;
		// 乌龙球
		public const uint OWNGOAL_COMMENT = 209;
		#endregion
		#region Other
		// 角球
		public const uint CORNER_A = 301;
		// 角球的结果
		public const uint CORNER_B = 302;
		// 球门球
		public const uint GOALKICK = 303;
		// 界外球
		public const uint THROWIN = 304;
		// 任意球
		public const uint FREEKICK = 305;
		// 直接任意球
		public const uint DIRECTFREEKICK = 306;
		// 点球
		public const uint SPOTKICK_01 = 307;
		// 进点球
		public const uint SPOTKICK_02 = 308;
		// 失点球
		public const uint SPOTKICK_03 = 309;
		// 越位的解说
		public const uint OFFSIDE_01 = 310;
		// 越位过后的解说
		public const uint OFFSIDE_02 = 311;
		// 黄牌
		public const uint YELLOWCARD = 312;
		// 两黄变红牌
		public const uint YELLOWCARD_SECOND = 313;
		// 红牌
		public const uint REDCARD = 314;
		// 卡片css综述性解说
		public const uint CARD_COMMENT = 315;
		// 受伤
		public const uint INJURY = 316;
		// 换人
		public const uint SUBSTITUTION = 317;
		#endregion
	}
}
