/*
 * Keeps the client's runtime session state in one shared GameData singleton, beside small holders
 * used for match data. GameData mostly exposes public fields. Its only logic is
 * SetLastLoginFlagType, which turns an integer code into a private flag that NeedContinueGame then
 * reads. TeamInfo and UserInfo start with empty collections or zeroed counters, so callers can
 * fill them without null checks.
 */
using UnityEngine;
using System.Collections.Generic;

using message;

/**游戏运行时数据*/
public class GameData : Singleton<GameData>
{
	public GameState CurrentState;	
	public int ServerID = 1001;	
	public bool IsAIManaged;	
	public int ServerPing;
	
	public int MatchTotalTime; //比赛时间	
	
	public string Agent_Msg = string.Empty;	
	public string Agent_Uname = string.Empty;	
	public string Agent_UID = string.Empty;	
	public bool ReLogin;
	
	public string Login1Key;//登录返回的Key
	
	public int NewGuideIndex;
	
	//	上次登陆方式
	private LastLoginFlagType lastLoginFlag;

    public string Agent_ext = string.Empty;

	public bool NeedContinueGame {

		// True only after SetLastLoginFlagType(1); a later call with 0 makes it false again.
		get { return lastLoginFlag.Equals(LastLoginFlagType.NeedConnectAgain); }		
	}
	
	public void SetLastLoginFlagType(int flag)
	{
		// Codes other than 0 and 1 leave the previous flag in place, though they are still logged
		// below.
		switch (flag) {
			case 0:
				lastLoginFlag = LastLoginFlagType.ReLogin;
				break;
			case 1:
				lastLoginFlag = LastLoginFlagType.NeedConnectAgain;
				break;
		}
		
		Debuger.Log("---->>> SetLastLoginFlagType  " + flag);
	}

}

public sealed class ActionHandleType
{	
    public static int  None;
    public static int Shoot = 1;
    public static int Pass = 2; 	
    public static int Catch = 3;	
    public static int Dribble = 4;	
    public static int Past = 5;	
    public static int Steal = 6;	
    public static int Save = 7;	
    public static int Fall = 8;	
    public static int Tackle = 9;	
    public static int Dash = 10;	
}

public class TeamInfo {
	public TeamSide TeamID;    
	public int goal;
    public Dictionary<int, message.p_user_info> players = new Dictionary<int,message.p_user_info>();	
	public message.m_team_statistic teamStatistic = new message.m_team_statistic();    
}

public class UserInfo
{
    public int Goals;
    public message.p_user_info baseinfo; // 基本信息
    public int Energy;
    public UserInfo()
    {
        Goals = Energy = 0;
    }
}
