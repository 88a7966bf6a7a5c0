/*
 * Keeps the current match situation as 0-based indexes set by the update methods, and turns it
 * into condition arrays for commentary lookup. getAudio reads an event's priority, chance and type
 * from Data_Events, builds the array layout for that type, matches it in Data_Commentary and picks
 * a random file other than the last one returned. getSound does the same with a short array
 * against Data_Sound. Every builder shifts the indexes up by one to meet the 1-based
 * AudioCondition codes. Reset sets the fields to known starting values.
 */
using System;

namespace SoccerMatch
{
    public class CommentaryConditions
    {
        /// <summary>
        /// getAudio drops events whose priority is below this value, and Reset sets it to 100.
        /// </summary>
        public int minPriority;
        public int actionIndex;			//射门动作
        public int competitionIndex;	//比赛类型
        public int distanceIndex;		//攻防距离
        public int goalIndex;			//进球数
        public int kickwayIndex;		//攻防工具类型  脚 或者 脑
        public int scoreIndex;			//比分
        public int shotretIndex;		//射门结果
        public int shotwayIndex;		//射门工具类型 //脚 或者 脑
        public int strengthIndex;		//比赛强弱区分
        public int matchtimeIndex;		//比赛所在时间段
        public int weatherIndex;		//天气
        public int activeposIndex;		//主动方位置
        public int passtiveposIndex;	//被动方位置
        public int passtiveplayerIndex;	//被动方球员
        public int attendanceIndex;		//上座率
        public int selfposIndex;
		
		/// <summary>
		/// Holds the player id from the last updateShotWay, or -1 once updateKickway has run.
		/// </summary>
		public int lastShoter = -1;
        
        /// <summary>
        /// This is shared by all events, so the no-repeat rule also applies across different
        /// events.
        /// </summary>
        string lastFile;

        /// <summary>
        /// Values are 0-based, and competitionIndex, selfposIndex and lastShoter keep their current
        /// values.
        /// </summary>
        public void Reset()
        {
            minPriority = 100;
            actionIndex = 1;			
            scoreIndex = 0;				
            distanceIndex = 1;			
            goalIndex = 0;				
            kickwayIndex = 1;			
            shotretIndex = 1;			
            shotwayIndex = 0;			
            strengthIndex = 3;			
            matchtimeIndex = 0;			
            weatherIndex = 0;			
            activeposIndex = 3;			
            passtiveposIndex = 3;		
            passtiveplayerIndex = 0;	
            attendanceIndex = 2;		//上座率
        }
		
		/// <summary>
		/// Returns null when no trigger matches, and otherwise any of its files, repeats allowed.
		/// </summary>
		public string getSound(uint eventId)
		{
			TriggerItem item = Data_Sound.getTrigger(getSoundCondition1((int)eventId));
			if (item == null) return null;
			string[] files = item.Files;
			return files[UnityEngine.Random.Range(0, files.Length)];
		}
		
        /// <summary>
        /// next and priority are written only after the priority check passes, so an early null
        /// keeps the caller's values.
        /// </summary>
        public string getAudio(uint eventId,ref uint next,ref int priority)
        {
            int[] conditions = null;
            string[] files = null;
			EventItem evt = Data_Events.getEvent(eventId);
			if(evt == null) {
				return null;
			}
			if(evt.priority<minPriority){
				return null;
			}
			next = evt.next;
			priority = evt.priority;
			// The roll is 0 to 99 and the event is skipped above probility, so with probility 30,
			// rolls 31 to 99 skip it.
			if(evt.probility<100){
                int rand = UnityEngine.Random.Range(0, 100);
                if (rand > evt.probility)
                {
					return null;
				}
			}
            TriggerItem item = null;
			// The event type picks both the array layout and the table it is matched against, and
			// an unknown type leaves files null and returns null.
			if(evt.type == 1 ) {
                conditions = getCondition1((int)eventId);
                item = Data_Commentary.getEvt1(conditions);
                files = item.Files;
            } else if(evt.type == 2){
                conditions = getCondition2((int)eventId);
				item = Data_Commentary.getEvt2(conditions);
				files = item.Files;
			} else if(evt.type  ==3) {
                conditions = getCondition3((int)eventId);
				item = Data_Commentary.getEvt3(conditions);
				files = item.Files;
			} else if(evt.type == 4 ) {
                conditions = getCondition4((int)eventId);
				item = Data_Commentary.getEvt4(conditions);
				files = item.Files;
            }
			if(files == null){
				return null;
			}
			
			// A single file is returned without updating lastFile.
			if(files.Length<=1){
				return files[0];
			}
			
            string result = files[UnityEngine.Random.Range(0, files.Length)];
            // Redraws until the pick differs from the previous one, so with files A and B after A,
            // the result is B.
            while (result == lastFile)
            {
                result = files[UnityEngine.Random.Range(0, files.Length)];
            }
            lastFile = result;
			return result;
        }

		#region get condition array
		/// <summary>
		/// The type 1 layout keys on match-wide fields: competition, score, weather, strength and
		/// attendance.
		/// </summary>
		public int[] getCondition1(int evtid){
			int[] conditions = new int[6];
			conditions[0] = evtid;
			conditions[1] = competitionIndex;
			conditions[2] = scoreIndex;
			conditions[3] = weatherIndex;
			conditions[4] = strengthIndex;
            conditions[5] = attendanceIndex;
			formatSoundArr(conditions);
			return conditions;
        }
        /// <summary>
        /// The type 2 layout keys on distance, action, passive position, touch type and active
        /// position.
        /// </summary>
        public int[] getCondition2(int evtid)
        {
			int[] conditions = new int[6];
			conditions[0] = evtid;
			conditions[1] = distanceIndex;
			conditions[2] = actionIndex;
			conditions[3] = passtiveposIndex;
			conditions[4] = kickwayIndex;
			conditions[5] = activeposIndex;
			formatSoundArr(conditions);
			return conditions;
		}
        /// <summary>
        /// The type 3 layout keys on the shot details plus score and match time.
        /// </summary>
        public int[] getCondition3(int evtid)
        {
			int[] conditions = new int[8];
			conditions[0] = evtid;
			conditions[1] = shotretIndex;
			conditions[2] = distanceIndex;
			conditions[3] = shotwayIndex;
			conditions[4] = goalIndex;
			conditions[5] = actionIndex;
			conditions[6] = scoreIndex;
			conditions[7] = matchtimeIndex;
			formatSoundArr(conditions);
			return conditions;
		}
        /// <summary>
        /// The type 4 layout keys on score, match time and passive position.
        /// </summary>
        public int[] getCondition4(int evtid)
        {
			int[] conditions = new int[4];
			conditions[0] = evtid;
			conditions[1] = scoreIndex;
			conditions[2] = matchtimeIndex;
			conditions[3] = passtiveposIndex;
			formatSoundArr(conditions);
			return conditions;
		}
		/// <summary>
		/// Uses only distance and action, for getSound.
		/// </summary>
		public int[] getSoundCondition1(int evtid)
		{
			int[] conditions = new int[3];
			conditions[0] = evtid;
			conditions[1] = distanceIndex;
			conditions[2] = actionIndex;
			formatSoundArr(conditions);
			return conditions;
		}
		#endregion
		/// <summary>
		/// Adds one to every entry except the event id at index 0, so scoreIndex 5 becomes 6.
		/// </summary>
		void formatSoundArr(int[] ary) {
			for (int i=1; i<ary.Length; i++) {
				++ary[i];
			}
		}

		#region update conditions event operation
		
		// 更新动作的方法
		public void updateAction() {
			// Index 0 shifts to the GOOD code, while Reset leaves 1, which shifts to COMMON.
			actionIndex = 0;
		}
		
		/// <summary>
		/// Round 1 gives 0, round 14 gives 4 and any other round gives 5.
		/// </summary>
		public void updateCompetition(int round_times){
			if (round_times == 1) {
				competitionIndex = 0;
			} else if (round_times == 14) {
				competitionIndex = 4;
			} else {
				competitionIndex = 5;
			}
		}
		
		// 更新攻守双方距离的方法
		public void updateDistance(bool islong) {
			if (islong) {
				distanceIndex = 0;  //远
			} else {
				distanceIndex = 1;  //近
			}
		}
		
		// 更新进球数的方法
		public void updateGoals(int goals) {

			// Three or more goals share index 2, and zero or fewer fall to index 0, the same as
			// one goal.
			if (goals > 3) {
				goalIndex = 2;
			} else if (goals == 3) { //3次
				goalIndex = 2;
			} else if (goals == 2) { //2次
				goalIndex = 1;
			} else { //1次
				goalIndex = 0;
			}
		}
		
		// 更新攻防双方触球工具
		public void updateKickway(WithBallSubType type) {
			// Clears the shooter record, and types not listed keep the previous kickwayIndex.
			lastShoter = -1;
			if (type == WithBallSubType.SLIDINGTACKLE) {
				kickwayIndex = 1;
			} else if (type == WithBallSubType.STOPBALL_CHEST) {
				kickwayIndex = 0;
			} else if (type == WithBallSubType.STOPBALL_FOOT) {
				kickwayIndex = 1;
			}
		}
		
		// 更新进球方和失球方比分方法
		public void updateScore(int score0, int score1) {
			// Uses score0 minus score1, capped at three either way, so 1 against 3 gives -2 and
			// index 6, which is DROP2 after the shift.
			int diff = score0 - score1;
			if (diff == 0) {
				scoreIndex = 1; //平
			} else if (diff <= -3) {
				scoreIndex = 7;  //落后3
			} else if (diff <= -2) {
				scoreIndex = 6; //落后2
			} else if (diff <= -1) {
				scoreIndex = 5; //落后1
			} else if (diff >= 3) {
				scoreIndex = 4;  //领先3
			} else if (diff >= 2) {
				scoreIndex = 3; //领先2
			} else if (diff >= 1) {
				scoreIndex = 2; //领先1
			}
		}  
		
		// 更新射门的结果
		public void updateShotRet(uint ret) {
			// GOAL, code 2, becomes index 1 and shifts back to 2 at lookup.
			this.shotretIndex = (int)(ret - 1);
		}
		
		// 更新射门的方式
		public void updateShotWay(WithBallSubType type,int playerid) {
			// Head shots set 2, foot shots and foot stops set 1, and chest stops set 0, while
			// other types keep the previous value.
			lastShoter = playerid;
			if (type == WithBallSubType.SHOOT_FOOT || type == WithBallSubType.STOPBALL_FOOT) {
				this.shotwayIndex = 1;
			} else if (type == WithBallSubType.SHOOT_HEAD) {
				this.shotwayIndex = 2;
			} else if (type == WithBallSubType.STOPBALL_CHEST) {
				this.shotwayIndex = 0;
			}
		}

		public void updateAttendce() {
		}
		#endregion
		
		/// <summary>
		/// Returns a text label for the five field positions and an empty string for any other
		/// value, goal positions included.
		/// </summary>
		public string activePosName(int ballpos) {
			if (ballpos == (long)actionResultPos.TYPE_FRONT) {
				return "前场";
			} else if (ballpos == (long)actionResultPos.TYPE_MIDDLE) {
				return "中场";
			} else if (ballpos == (long)actionResultPos.TYPE_BACK) {
				return "后场";
			} else if (ballpos == (long)actionResultPos.TYPE_OPPOSITE_PENALTY) {
				return "对方禁区";
			} else if (ballpos == (long)actionResultPos.TYPE_SELF_PENALTY) {
				return "自己禁区";
			}
			return string.Empty;
		}
    }
}
