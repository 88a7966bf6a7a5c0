/*
 * Drives a player's animation during kickoff and goal celebrations with two behavior trees. Init
 * builds both trees, which share one working-data object. StepKickOff and StepGoal fill that
 * object with frame timing, and StepGoal also fills the goaler and win flags from
 * MatchData.lastgoal. Each step then either updates the tree or transitions it, depending on
 * Evaluate. BEV_ leaves are timed or motion actions that return 0 while running and 1 when done.
 * CON_ leaves are preconditions that read the working data or MatchData. Init must run before
 * either Step method.
 */
using UnityEngine;
using TsiU;

namespace Game
{
	public class OutMatchPlayer : MonoBehaviour, RennoTro.IEntity, RennoTro.IPlayer
	{
		public int PlayerID {
			get { return _playerid; }
		}

		/// <summary>
		/// PlayerID comes from a MatchPlayer on the same GameObject, so that component must be
		/// present.
		/// </summary>
		public void Init()
		{
			_playerid = this.GetComponent<MatchPlayer>().PlayerID;
			_animator = GetComponent<Animator>();

			_workingData = new PlayerBehaviorWorkingData();
			_workingData.Player = this;
			_workingData.Animator = _animator;

			InitGoalTree();
			InitKickoffTree();
		}

		public void StepKickOff()
		{
			// Timing is written before Evaluate because the leaves count down with deltaTime and
			// sample motion plans at gameTime.
			_workingData.deltaTime = Time.deltaTime;
			_workingData.gameTime = Time.time;
			if (_kickoffTree.Evaluate(_workingData)) {
				_kickoffTree.Update(_workingData);
			}
			else {
				_kickoffTree.Transition (_workingData);
			}
		}

		public void StepGoal()
		{
			// With no goal recorded, both flags are false. The own-goal and winner preconditions
			// then fail, so only the draw branch, which has no precondition, can run.
			if (Singleton<MatchData>.Instance.lastgoal == null)
			{
				_workingData.IsGoaler = false;
				_workingData.IsWin = false;
			}
			else
			{
				// The goaler is the player whose ID matches lastgoal.playerid. IsWin is true for
				// every player whose team ID equals lastgoal.teamid.
				_workingData.IsGoaler = Singleton<MatchData>.Instance.lastgoal.playerid == _playerid;
				TeamInfo team = Singleton<MatchData>.Instance.GetTeam(_playerid);
				_workingData.IsWin = (int)team.TeamID == Singleton<MatchData>.Instance.lastgoal.teamid;
			}

			_workingData.deltaTime = Time.deltaTime;
			_workingData.gameTime = Time.time;
			if (_goalTree.Evaluate(_workingData))
			{
				_goalTree.Update(_workingData);
			}
			else
			{
				_goalTree.Transition(_workingData);
			}
		}

		/// <summary>
		/// Animator state names are the numeric IDs as strings. The speed is reset to 1 in case
		/// something slowed the animator.
		/// </summary>
		public void PlayAnimation(int animid)
		{
			_animator.speed = 1f;
			_animator.Play(animid.ToString());
		}

		public void SetVelocity(Vector3 v)
		{
			_velocity = v;
		}

		/// <summary>
		/// Root priority order is own goal, then winner subtree, then draw. In the winner subtree,
		/// the scorer tries first-goal, then Win3, then Win, then falls back to idle. Teammates
		/// within 8 units of their nearest opponent run to that opponent and then idle; other
		/// teammates just idle. The same celebrateIdel instance is added to several parents.
		/// </summary>
		private void InitGoalTree()
		{
			_goalTree = new TBTActionPrioritizedSelector();
			BEV_Action baller0 = new BEV_Action(96, 6f);
			BEV_Action baller1 = new BEV_Action(97, 6f);
			BEV_Action celebrateIdel = new BEV_Action(90, 2f);

			TBTActionPrioritizedSelector winnerroot = new TBTActionPrioritizedSelector();
			TBTActionSequence losserBranch = new TBTActionSequence();
			losserBranch.AddChild(new BEV_RunToTarget(1.5f, 7f, BEV_RunToTarget.OPPONENT));
			losserBranch.AddChild(celebrateIdel);
			losserBranch.SetPrecondition(new CON_IsNearTarget(8));
			TBTActionSequence losserBranch2 = new TBTActionSequence();
			losserBranch2.AddChild(celebrateIdel);

			TBTActionSequence win3Branch = new TBTActionSequence();
			win3Branch.AddChild(new BEV_TurnTo());
			win3Branch.AddChild(new BEV_FreeMove(2f, 5f));
			win3Branch.AddChild(new BEV_GoalCelebrate0());
			win3Branch.AddChild(celebrateIdel);
			win3Branch.SetPrecondition(new CON_IsWin3());

			TBTActionSequence firstGoalBranch = new TBTActionSequence();
			firstGoalBranch.AddChild(new BEV_RunToTarget(2.5f, 10f, BEV_RunToTarget.CENTER));
			firstGoalBranch.AddChild(new BEV_GoalCelebrate1());
			firstGoalBranch.AddChild(new BEV_GoalCelebrate1());
			firstGoalBranch.AddChild(celebrateIdel);
			firstGoalBranch.SetPrecondition(new CON_IsFirstGoal());

			TBTActionSequence winnerRunBranch = new TBTActionSequence();
			winnerRunBranch.AddChild(new BEV_RunToTarget(1.5f, 7f, BEV_RunToTarget.OPPONENT));
			winnerRunBranch.AddChild(new BEV_Action(92, 1.8f));
			winnerRunBranch.SetPrecondition(new CON_IsWin());

			TBTActionPrioritizedSelector goalerRoot = new TBTActionPrioritizedSelector();
			goalerRoot.AddChild(firstGoalBranch);
			goalerRoot.AddChild(win3Branch);
			goalerRoot.AddChild(winnerRunBranch);
			goalerRoot.AddChild(celebrateIdel);
			goalerRoot.SetPrecondition(new CON_IsGoaler());
			winnerroot.SetPrecondition(new CON_IsWinner());
			winnerroot.AddChild(goalerRoot);
			winnerroot.AddChild(losserBranch);
			winnerroot.AddChild(losserBranch2);

			// Fallback when neither the own-goal nor the winner precondition holds: a random
			// selector over actions 96 and 97, each lasting 6 s.
			TBTActionRandomSelector drawroot = new TBTActionRandomSelector();
			drawroot.AddChild(baller0);
			drawroot.AddChild(baller1);

			BEV_Action jusang = new BEV_Action(95, 6f);

			TBTActionSequence loseBranch = new TBTActionSequence();
			loseBranch.AddChild(jusang);
			loseBranch.SetPrecondition(new CON_IsOwnGoal());

			_goalTree.AddChild(loseBranch);
			_goalTree.AddChild(winnerroot);
			_goalTree.AddChild(drawroot);
		}

		/// <summary>
		/// Player 1 plays action 9000 for 2.1 s. Everyone else waits on 9000, plays one of six
		/// random idle actions, then holds 9000 for 10 s. Random.Range runs once here at build
		/// time, so each player's initial wait, for example 1.3 s, stays fixed for the life of the
		/// tree.
		/// </summary>
		private void InitKickoffTree()
		{
			_kickoffTree = new TBTActionPrioritizedSelector();
			BEV_Action freerun = new BEV_Action(9000, 2.1f);
			freerun.SetPrecondition(new CON_IsKickoffBaller());
			BEV_Action nact1 = new BEV_Action(130, 2.1f);
			BEV_Action nact2 = new BEV_Action(131, 1.5f);
			BEV_Action nact3 = new BEV_Action(132, 3.1f);
			BEV_Action nact4 = new BEV_Action(10130, 2.1f);
			BEV_Action nact5 = new BEV_Action(10131, 1.5f);
			BEV_Action nact6 = new BEV_Action(10132, 3.1f);
			TBTActionRandomSelector nactRoot = new TBTActionRandomSelector();
			nactRoot.AddChild(nact1).AddChild(nact2).AddChild(nact3).AddChild(nact4).AddChild(nact5).AddChild(nact6);
			TBTActionSequence baller2branch = new TBTActionSequence();
			baller2branch.AddChild(new BEV_Action(9000, UnityEngine.Random.Range(0.5f, 2f)))
				.AddChild(nactRoot).AddChild(new BEV_Action(9000, 10f));

			_kickoffTree.AddChild(freerun);
			_kickoffTree.AddChild(baller2branch);
		}

		public Vector3 GetPosition()
		{
			return transform.position;
		}

		public Vector3 GetFacing()
		{
			return transform.forward;
		}

		public Vector3 GetVelocity()
		{
			return _velocity;
		}

		/// <summary>
		/// These movement limits are constants whatever the argument. The 7 matches the divisor the
		/// leaves use to scale the animator Speed parameter, so top speed maps to 1.
		/// </summary>
		public float GetMaxSpeedWhileTurning(float turningAngle)
		{
			return 7f;
		}

		public float GetMaxAcceleration(float speed)
		{
			return 2f;
		}

		public float GetMaxTurningAngularSpeed(float speed)
		{
			return 7f;
		}

		public float GetMaxDeacceleration(float speed)
		{
			// Deceleration is returned as a negative number.
			return -2f;
		}

		private PlayerBehaviorWorkingData _workingData;
		TBTAction _kickoffTree, _goalTree;
		Animator _animator;
		int _playerid;
		private Vector3 _velocity;

	}

	/// <summary>
	/// Cross-fades layer 0 to state ActID over 0.2 of normalized time, starting from the state's
	/// beginning, then reports running until ElapseTime seconds pass. For example, 6 s at a
	/// deltaTime of 0.02 gives 300 running frames.
	/// </summary>
	public class BEV_Action : TBTActionLeaf
	{
		public int ActID;
		public float ElapseTime;

		public BEV_Action(int actid, float elapseTime)
		{
			ActID = actid;
			ElapseTime = elapseTime;
		}

		/// <summary>
		/// The timer lives in per-node context data reached through the working data, not on the
		/// action object.
		/// </summary>
		class UserContextData
		{
			internal float RunTime;
		}

		protected override void onEnter(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			UserContextData ucd = getUserContexData<UserContextData>(wData);
			ucd.RunTime = ElapseTime;
			des.Animator.CrossFade(ActID.ToString(), 0.2f, 0, 0);
		}

		protected override int onExecute(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			UserContextData ucd = getUserContexData<UserContextData>(wData);
			ucd.RunTime -= des.deltaTime;
			// Returns 0 while time remains and 1 once it has run out; every timed leaf below uses
			// the same convention.
			if (ucd.RunTime > 0)
			{
				return 0;
			}

			return 1;
		}
	}

	/// <summary>
	/// Plays state 9000 and moves the player along its facing at a constant speed for ElapseTime
	/// seconds. The constructor overwrites the field defaults.
	/// </summary>
	public class BEV_FreeMove : TBTActionLeaf
	{
		float ElapseTime = 2f;
		float speed = 5f;
		public BEV_FreeMove(float elapse, float speed)
		{
			ElapseTime = elapse;
			this.speed = speed;
		}

		class UserContextData
		{
			internal float RunTime;
		}

		protected override void onEnter(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			UserContextData ucd = getUserContexData<UserContextData>(wData);
			ucd.RunTime = ElapseTime;
			des.Player.PlayAnimation(9000);
		}

		protected override int onExecute(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			UserContextData ucd = getUserContexData<UserContextData>(wData);
			ucd.RunTime -= des.deltaTime;
			// The move is scaled by deltaTime: at speed 5 and deltaTime 0.02, the player moves 0.1
			// units per frame in world space.
			Vector3 moveStep = des.Player.transform.forward.normalized * speed;
			des.Player.transform.Translate(moveStep * des.deltaTime, Space.World);
			if (ucd.RunTime > 0)
			{
				// The Speed parameter is speed divided by 7, so a speed of 5 gives about 0.714.
				des.Animator.SetFloat("Speed", speed / 7);
				return 0;
			}
			des.Animator.SetFloat("Speed", speed / 7);
			return 1;
		}
	}

	/// <summary>
	/// Plays state 94 for 3 s with root motion on, so the animation itself moves the player. onExit
	/// turns root motion off again so later scripted moves are not overridden.
	/// </summary>
	public class BEV_GoalCelebrate0 : TBTActionLeaf
	{
		class UserContextData
		{
			internal float RunTime;
		}
		private const float DEFAULT_RUN_TIME = 3f;

		protected override void onEnter(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			UserContextData ucd = getUserContexData<UserContextData>(wData);
			ucd.RunTime = DEFAULT_RUN_TIME;
			des.Animator.CrossFade(94.ToString(), 0.2f, 0, 0);
			des.Animator.applyRootMotion = true;
		}

		protected override int onExecute(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			UserContextData ucd = getUserContexData<UserContextData>(wData);
			ucd.RunTime -= des.deltaTime;
			if (ucd.RunTime > 0)
			{
				return 0;
			}
			return 1;
		}

		protected override void onExit(TBTWorkingData wData, int runningStatus)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			des.Animator.applyRootMotion = false;
		}
	}

	/// <summary>
	/// Plays state 93 for 1.2 s with root motion off. The first-goal branch adds two instances of
	/// it, for 2.4 s in total.
	/// </summary>
	public class BEV_GoalCelebrate1 : TBTActionLeaf
	{
		class UserContextData
		{
			internal float RunTime;
		}
		private const float DEFAULT_RUN_TIME = 1.2f;

		protected override void onEnter(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			UserContextData ucd = getUserContexData<UserContextData>(wData);
			ucd.RunTime = DEFAULT_RUN_TIME;
			des.Animator.CrossFade(93.ToString(), 0.2f, 0, 0);
			des.Animator.applyRootMotion = false;
		}

		protected override int onExecute(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			UserContextData ucd = getUserContexData<UserContextData>(wData);
			ucd.RunTime -= des.deltaTime;
			if (ucd.RunTime > 0)
			{
				return 0;
			}
			return 1;
		}

		protected override void onExit(TBTWorkingData wData, int runningStatus)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			des.Animator.applyRootMotion = false;
		}
	}

	/// <summary>
	/// On entry it picks one of the four states at random and plays it for 2 s; the integer
	/// Random.Range excludes its upper bound, so the index is 0 to 3.
	/// </summary>
	public class BEV_Lose : TBTActionLeaf
	{
		public static int[] jusang = new int[] { 95, 96, 97, 98 };

		class UserContextData
		{
			internal float RunTime;
		}
		private const float DEFAULT_RUN_TIME = 2f;

		protected override void onEnter(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			UserContextData ucd = getUserContexData<UserContextData>(wData);
			ucd.RunTime = DEFAULT_RUN_TIME;

			int animId = jusang[Random.Range(0, jusang.Length)];
			des.Animator.CrossFade(animId.ToString(), 0.2f, 0, 0);
		}

		protected override int onExecute(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			UserContextData ucd = getUserContexData<UserContextData>(wData);
			ucd.RunTime -= des.deltaTime;
			if (ucd.RunTime > 0)
			{
				return 0;
			}
			return 1;
		}
	}

	/// <summary>
	/// On entry it fixes a target and builds a linear motion plan from the current gameTime. Each
	/// frame it samples the plan and writes position, facing and velocity to the player. It
	/// finishes once the sampled position is within MinDist of the target.
	/// </summary>
	public class BEV_RunToTarget : TBTActionLeaf
	{
		public static int AUDIENCE = 1;
		public static int OPPONENT = 2;
		public static int CENTER = 3;

		class UserContextData
		{
			internal RennoTro.MotionPlan MotionPlan;
			internal Vector3 Target;
		}
		private float MinDist;
		private float speed;
		/// <summary>
		/// The type is compared by value against the static ints AUDIENCE, OPPONENT and CENTER; any
		/// other value takes the OPPONENT path.
		/// </summary>
		private int type;

		public BEV_RunToTarget(float mindist, float speed, int type)
		{
			MinDist = mindist;
			this.speed = speed;
			this.type = type;
		}

		protected override void onEnter(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			UserContextData ucd = getUserContexData<UserContextData>(wData);

			Vector3 pos = des.Player.transform.position;
			if (type == AUDIENCE)
			{
				// The audience target keeps the player's y and z and moves x to 0.
				ucd.Target = new Vector3(0, pos.y, pos.z);
				des.Player.transform.forward = (ucd.Target - pos).normalized;
				// Only the audience and center cases pre-face the target and seed velocity at half
				// speed before planning; the opponent case keeps the current facing and velocity.
				des.Player.SetVelocity(des.Player.transform.forward * speed * 0.5f);
			}
			else if (type == CENTER)
			{
				// FieldSize's x and y map to world x and z, so the center is at half of each.
				ucd.Target = new Vector3(MatchUtil.FieldSize.x * 0.5f, 0, MatchUtil.FieldSize.y * 0.5f);
				des.Player.transform.forward = (ucd.Target - pos).normalized;
				des.Player.SetVelocity(des.Player.transform.forward * speed * 0.5f);
			}
			else
			{ 	//type == OPPONENT
				// The opponent's position is taken once on entry; the target does not follow the
				// opponent afterwards.
				ucd.Target = TSingleton<MatchPlayerManager>.Instance.GetNearstOpponent(des.Player.PlayerID).GetPosition();
			}

			Vector3 directional3d = GCore.MathUnity.GetDirection2D(ucd.Target, des.Player.GetPosition());
			Vector3 velocity = directional3d * speed;
			ucd.MotionPlan = TSingleton<RennoTro.MotionPlanner>.Instance
				.GetLocomotionPlan(new GCore.TimeAbs(des.gameTime), des.Player, RennoTro.MotionTypeConst.MotionType.LINEAR_MOVE,
					ucd.Target, directional3d, velocity);

			des.Player.PlayAnimation(9000);
		}

		protected override int onExecute(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			UserContextData ucd = getUserContexData<UserContextData>(wData);

			RennoTro.SpatialAttributes currattr;
			ucd.MotionPlan.PredictMotion(out currattr, new GCore.TimeAbs(des.gameTime));
			des.Player.transform.position = currattr.position;
			des.Player.transform.forward = currattr.facing;
			des.Player.SetVelocity(currattr.velocity);
			// Dividing by 7 puts the animator Speed in the same scale as the other leaves; a
			// planned speed of 7 gives 1.
			des.Animator.SetFloat("Speed",currattr.velocity.magnitude / 7);
			float dist = Vector3.Distance(currattr.position, ucd.Target);
			// For example, the center run with MinDist 2.5 keeps running until the sampled
			// position is 2.5 units or less from the field center.
			if (dist > MinDist)
			{
				return 0;
			}

			return 1;
		}

		protected override void onExit(TBTWorkingData wData, int runningStatus)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
		}
	}

	/// <summary>
	/// Stands the player still on state 9000 and turns them to face +Z when their attack side is
	/// Left, or -Z otherwise.
	/// </summary>
	public class BEV_TurnTo : TBTActionLeaf
	{
		class UserContextData
		{
			internal Vector3 TargetFrowad;
		}

		protected override void onEnter(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			UserContextData ucd = getUserContexData<UserContextData>(wData);
			des.Animator.CrossFade(9000.ToString(), 0.2f, 0, 0);
			des.Animator.SetFloat("Speed", 0);
			AttackSide side = Singleton<MatchData>.Instance.GetAttackSide(des.Player.PlayerID);
			if (side == AttackSide.Left)
			{
				ucd.TargetFrowad = new Vector3(0, 0, 1);
			}
			else
			{
				ucd.TargetFrowad = new Vector3(0, 0, -1);
			}
		}

		protected override int onExecute(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			UserContextData ucd = getUserContexData<UserContextData>(wData);
			// Each frame moves the facing 20% of the way toward the goal direction. Within 5° it
			// snaps exactly to that direction and finishes.
			if (Vector3.Angle(des.Player.transform.forward, ucd.TargetFrowad) > 5)
			{
				des.Player.transform.forward = Vector3.Lerp(des.Player.transform.forward, ucd.TargetFrowad, 0.2f);
				return 0;
			}
			des.Player.transform.forward = ucd.TargetFrowad;
			return 1;
		}
	}

	public class CON_IsGoaler : TBTPreconditionLeaf
	{

		public override bool IsTrue(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			return des.IsGoaler;
		}
	}

	public class CON_IsKickoffBaller : TBTPreconditionLeaf
	{

		public override bool IsTrue(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();

			// Only PlayerID 1 counts as the kickoff baller.
			return des.Player.PlayerID == 1;
		}
	}

	public class CON_IsNearTarget : TBTPreconditionLeaf
	{
		private float MinDist;

		public CON_IsNearTarget(float dist)
		{
			MinDist = dist;
		}

		public override bool IsTrue(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			// Uses the nearest opponent at evaluation time and full 3D distance, inclusive of
			// MinDist.
			var op = TSingleton<MatchPlayerManager>.Instance.GetNearstOpponent(des.Player.PlayerID);
			Vector3 pos = op.GetPosition();
			float dist = Vector3.Distance(pos, des.Player.transform.position);
			return dist <= MinDist;
		}
	}

	public class CON_IsOwnGoal : TBTPreconditionLeaf
	{
		public override bool IsTrue(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			// An own goal here means this player scored but their team ID differs from
			// lastgoal.teamid.
			return des.IsGoaler && (!des.IsWin);
		}
	}

	public class CON_IsWinner : TBTPreconditionLeaf
	{

		public override bool IsTrue(TBTWorkingData wData)
		{
			PlayerBehaviorWorkingData des = wData.As<PlayerBehaviorWorkingData>();
			return des.IsWin;
		}
	}

	/// <summary>
	/// The goal-type preconditions read MatchData.goalType directly, so their result is the same
	/// for every player.
	/// </summary>
	public class CON_IsDraw : TBTPreconditionLeaf
	{
		public override bool IsTrue(TBTWorkingData wData)
		{
			return Singleton<MatchData>.Instance.goalType == GoalType.Draw;
		}
	}

	public class CON_IsFirstGoal : TBTPreconditionLeaf
	{
		public override bool IsTrue(TBTWorkingData wData)
		{
			return Singleton<MatchData>.Instance.goalType == GoalType.First;
		}
	}

	public class CON_IsWin : TBTPreconditionLeaf
	{
		public override bool IsTrue(TBTWorkingData wData)
		{
			return Singleton<MatchData>.Instance.goalType == GoalType.Win;
		}
	}

	public class CON_IsWin3 : TBTPreconditionLeaf
	{
		public override bool IsTrue(TBTWorkingData wData)
		{
			return Singleton<MatchData>.Instance.goalType == GoalType.Win3;
		}
	}

	/// <summary>
	/// One instance per OutMatchPlayer is shared by both trees. Player and Animator are set once in
	/// Init, the two flags are refreshed by StepGoal, and the timing values are refreshed by each
	/// step.
	/// </summary>
	public class PlayerBehaviorWorkingData : TBTWorkingData
	{
		public int RequestType;
		public Vector3 TargetPos;
		public int ActionID;
		public OutMatchPlayer Player;
		public Animator Animator;
		public bool IsWin;
		public bool IsGoaler;
		//下面兩變數更新
		public float gameTime { get; set; }
		public float deltaTime { get; set; }
	}
}
