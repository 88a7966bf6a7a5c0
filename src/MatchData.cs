/*
 * Singleton match state. InitData builds a per-player array from the login reply and sums each
 * side's goals, and later messages update goals, energy and user info through methods that index
 * that array by player_id. Team membership is not stored per player but derived from the id: ids
 * below Total/2 are home. SelfTeam, OpponentTeam, InDefend and GetAttackSide build on that split
 * together with IsHome and CurrentHolder, and UpdateGoal also classifies each goal into goalType.
 */
using System.Collections.Generic;
using message;

public class MatchData : Singleton<MatchData> {
	public const int winScore = 50;
	public const int loseScore = 35;
	public const int flatScore = 40;

	public message.m_cutscenes_toc lastgoal;
	public GoalType goalType;
    public static message.GameMode CurrentMode = message.GameMode.Free3v3;
	public int Total = 0;
	public int CurrentHolder = 0;
	public bool IsHome = false;
	public string IP = string.Empty;

	public message.p_user_info SelfPlayer;

	/// <summary>
	/// Both follow IsHome, which InitData sets from the local player's id.
	/// </summary>
	public TeamInfo SelfTeam { get { return this.IsHome ? HomeTeam : AwayTeam; } }
	public TeamInfo OpponentTeam { get { return this.IsHome ? AwayTeam : HomeTeam; } }

	public int curExp = 0;
	public int matchEndrewardExp = 0;
	public bool isLevelUP = false;
	public int mvpPlayerID = 0;
	/// <summary>
	/// 是否显示浪哥图标
	/// </summary>
	public bool ShowAI = true;

	public List<string> broadcastList = new List<string>();
    public int level = 1;
	public TeamInfo HomeTeam = new TeamInfo();
	public TeamInfo AwayTeam = new TeamInfo();

	public UserInfo[] InfoList;

	public List<m_player_statistic> playerStatistic = new List<m_player_statistic>();

	public void InitData(message.m_login_toc login)
    {
        this.Total = login.user_list.Count;
        // The array is sized by user count but indexed by player_id, so ids are expected to run
        // from 0 to Total - 1.
        this.InfoList = new UserInfo[this.Total];

        for (int i = 0; i < this.Total; i++)
        {
            this.InfoList[i] = new UserInfo();
        }

        this.ShowAI = !login.hide_ai_icon;
        // Scores restart at zero and are rebuilt from each user's goals in the loop below.
        this.HomeTeam.goal = this.AwayTeam.goal = 0;
        this.HomeTeam.TeamID = TeamSide.Home;
        this.AwayTeam.TeamID = TeamSide.Away;
        foreach (message.p_user_info user_info in login.user_list)
        {
            if (user_info.id == login.user_id)
            {
                SelfPlayer = user_info;
                this.IsHome = this.IsHomeTeam(user_info.player_id);
                break;
            }
        }

        foreach (message.p_user_info info in login.user_list)
        {
            TeamSide side = this.IsHomeTeam(info.player_id) ? TeamSide.Home : TeamSide.Away;
            this.InfoList[info.player_id].baseinfo = info;
            if (side == TeamSide.Home)
            {
                this.HomeTeam.goal += info.goals;
            }
            else
            {
                this.AwayTeam.goal += info.goals;
            }

            this.InfoList[info.player_id].Goals = info.goals;
            this.InfoList[info.player_id].Energy = info.energy_max;
        }
    }

	public void UpdateUserInfo(message.p_user_info newinfo)
	{
		this.InfoList[newinfo.player_id].baseinfo = newinfo;
	}

	public UserInfo GetInfo(int playerid)
	{
		return this.InfoList[playerid];
	}

	public string GetPName(int playerid)
	{
		return this.InfoList[playerid].baseinfo.name;
	}

	public void UpdateGoal(int playerid, int teamid) {
		// Classified before the counters change, so goalType sees the score as it was before this
		// goal.
		this.UpdateGoalType(playerid, teamid);
		if (teamid == 0) {
			this.HomeTeam.goal++;
		}
		else {
			this.AwayTeam.goal++;
		}
		
		this.InfoList[playerid].Goals++;
	}

	public void UpdateGoal( List<m_player_statistic> list) {
		
		// A null or empty list leaves the incrementally counted scores as they are.
		if(list == null || list.Count == 0)
			return ;

		int selfGoals = 0 , opponentGoals = 0;

		Debuger.Log("------>>> 比赛结束 UpdateGoal before ****  SelfTeam.goal " + SelfTeam.goal + "   OpponentTeam.goal  " + OpponentTeam.goal + "  ********  ", LogColor.Yellow);


		 
		for(int i = 0 ; i < list.Count ; i ++){

			bool IsSelfTeam = this.IsSelfTeam(list[i].player_id);

			if(IsSelfTeam){
				selfGoals += list[i].goals;
			}
			else {
				opponentGoals +=list[i].goals;
			}
		}

		// Totals from the statistics replace the counts built up by the per-goal overload.
		this.SelfTeam.goal = selfGoals;
		this.OpponentTeam.goal = opponentGoals;


		Debuger.Log("------>>> 比赛结束 UpdateGoal  after ****  SelfTeam.goal " + SelfTeam.goal + "   OpponentTeam.goal  " + OpponentTeam.goal + "  ********  ", LogColor.Yellow);

	}

	public int GetGoal(int playerid)
	{
		return this.InfoList[playerid].Goals;
	}

	public void UpdateEnegry(int playerid,int energy)
	{
		this.InfoList[playerid].Energy = energy;
	}

	public bool InDefend()
	{
		// True when the ball holder is not on the local player's side.
		return !IsSelfTeam(this.CurrentHolder);
	}


	public bool InDefend(int playerid)
	{
		return !IsSelfTeam(playerid, this.CurrentHolder);
	}

	public bool IsSelfTeam(int playerid)
	{
		return this.IsSelfTeam(playerid, this.SelfPlayer.player_id);
	}

	/// <summary>
	/// Two ids are on the same side when both fall in the same half: with Total 8, half is 4, so
	/// ids 2 and 5 give 2 &lt; 4 but 5 &gt;= 4, hence false.
	/// </summary>
	public bool IsSelfTeam(int playerid, int playerid2)
	{
		int half = this.Total / 2;
		if (playerid2 < half)
        {
			return (playerid < half);
		}
		return (playerid >= half);
	}

	public bool IsHomeTeam(int playerid)
	{
		int half = this.Total / 2;
		return (playerid < half);
	}

	public bool IsSelf(int playerid)
	{
		return SelfPlayer.player_id == playerid;
	}

	private readonly PlayerPos[] POS0 = {
		PlayerPos.GK, PlayerPos.F, PlayerPos.M, 
		PlayerPos.D};

	private readonly PlayerPos[] POS1 = {
		PlayerPos.GK, PlayerPos.F, PlayerPos.M, 
		PlayerPos.M, PlayerPos.D};

	/// <summary>
	/// Positions repeat per team: with Total 8, id 6 gives 6 % 4 = 2, M; with Total 10, id 8 gives
	/// 8 % 5 = 3, M; any other Total yields GK.
	/// </summary>
	public PlayerPos GetPos(int playerid)
	{
		if (this.Total == 8)
			return POS0[playerid % 4];
		if (this.Total == 10)
			return POS1[playerid % 5];
		return PlayerPos.GK;
	}

	public int GetPosNum(int playerid)
	{
		return (int)GetPos(playerid);
	}

	public TeamInfo GetTeam(int playerid)
	{
		if(IsHomeTeam(playerid))
			return HomeTeam;

		return AwayTeam;
	}

	public TeamInfo GetOpponentTeam(int playerid)
	{
		if(IsHomeTeam(playerid))
			return AwayTeam;

		return HomeTeam;
	}

	public AttackSide GetAttackSide(int playerid)
	{
		TeamInfo teaminfo = GetTeam(playerid);
		if(teaminfo.TeamID == TeamSide.Home)
		{
			return AttackSide.Right;
		}

		return AttackSide.Left;
	}

	/// <summary>
	/// Turns the attack side into a sign: +1 for Right (home), -1 for Left (away).
	/// </summary>
	public float GetAttackWay(int playerid)
	{
		if(GetAttackSide(playerid) == AttackSide.Right)
		{
			return 1;
		}

		return -1;
	}

	private void UpdateGoalType(int playerid, int teamid)
	{
		TeamInfo selfTeam = GetTeam(playerid);
		TeamInfo opponentTeam = GetOpponentTeam(playerid);

		// When the credited team id differs from the scorer's side, the goal counts as an own
		// goal.
		if((int)selfTeam.TeamID != teamid)
		{
			goalType = GoalType.OwnGoal;
		}
		else
		{
			//先判断是否开场第一个进攻
			if(HomeTeam.goal + AwayTeam.goal <= 0)
			{
				goalType = GoalType.First;
			}
			else
			{
			
				//计算两队进球数量的差
				int goalDif = selfTeam.goal - opponentTeam.goal;
				int selfGoal = GetGoal(playerid);

				//先判断是否落后
				if(goalDif < -1)
				{
					goalType = GoalType.Behind;
				}
				else if(goalDif >= -1 && goalDif <= 1)
				{
					goalType = GoalType.Draw;
				}
				else if(goalDif >= 2 && selfGoal >= 2)
				{
					goalType = GoalType.Win3;
				}
				else if(goalDif >= 2)
				{
					goalType = GoalType.Win;
				}
			}
		}
	}
}
