/*
 * Holds the UI manager and the match HUD. UIManager builds every screen from a prefab at "ui/"
 * plus the lower-cased type name and adds the matching BaseUI component. It caches one instance
 * per type in two dictionaries: main screens, of which one is current, and popups. UIMatch is the
 * match main screen. It creates several helper classes that all share one MatchUINode; most
 * subscribe to MatchEventDispatcher events in their constructors, and some are polled from
 * UIMatch.Update. The helpers compute offside and attack-assist markers, the ball-owner sign, the
 * AI-managed tip and action tips, and place them by projecting world positions onto the UI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using TsiU;
using Game;


public class UIManager : Singleton<UIManager>
{
	public GameObject UIRoot;
	/// <summary>
	/// Both caches are keyed by the type's full name, for example "UIGameNotice". An entry is
	/// removed only when the UI reports IsDestroy on close.
	/// </summary>
	private Dictionary<string, BaseUI> mainDict = new Dictionary<string, BaseUI>();
	private Dictionary<string, BaseUI> popdict = new Dictionary<string, BaseUI>();

	public UIMsg MsgUI;

	public BaseUI curMainUI { get; private set; }

	/// <summary>
	/// Must run before ShowTip or any MsgUI use. The message UI is shown directly and kept in
	/// neither cache, so OpenMain's popup sweep never closes it.
	/// </summary>
	public void Init()
	{
		MsgUI = CreateUI<UIMsg>();
		ShowUI(MsgUI);
	}

	public void OpenMain<T>() where T : BaseUI
	{
		// Requesting the current main type again does nothing, so its Open is not re-run.
		if (curMainUI is T) return;

		if (curMainUI != null)
		{
			curMainUI.Close();
			// A screen flagged IsDestroy is destroyed and dropped from the cache, so the next
			// OpenMain of that type loads a fresh prefab. Otherwise it is only deactivated and
			// reused later.
			if (curMainUI.IsDestroy)
			{
				GameObject.Destroy(curMainUI.gameObject);
				mainDict.Remove(curMainUI.GetType().ToString());
			}
			else curMainUI.gameObject.SetActive(false);
		}
		// Every popup is closed before the new main screen appears, so no popup carries over from
		// the previous screen.
		HideAllPop();
		curMainUI = CreateMainUI<T>();
		ShowUI(curMainUI);
	}

	public T GetMain<T>() where T : BaseUI
	{
		return curMainUI as T;
	}

	private T CreateMainUI<T>() where T : BaseUI
	{
		string typename = typeof(T).ToString();

		// Builds the UI only on the first request for this type and returns the cached instance
		// afterwards.
		if (!mainDict.ContainsKey(typename)) mainDict[typename] = CreateUI<T>();
		return mainDict[typename] as T;
	}

	public void OpenUI<T>() where T : BaseUI
	{
		// A popup that is already open is not duplicated. ShowUI runs again on the cached
		// instance, calling its Open a second time.
		T ui = CreatePopUI<T>();
		ShowUI(ui);
	}

	/// <summary>
	/// No BaseUI constraint here. Closing a type that was never opened is silently ignored.
	/// </summary>
	public void CloseUI<T>()
	{
		string typename = typeof(T).ToString();
		CloseUI(typename);
	}

	private void CloseUI(string typename)
	{
		if (!popdict.ContainsKey(typename)) return;
		BaseUI ui = popdict[typename];
		// A destroyed Unity object compares equal to null here, so such an entry is skipped and
		// left in the cache.
		if (ui != null)
		{
			ui.Close();
			if (ui.IsDestroy)
			{
				GameObject.Destroy(ui.gameObject);
				popdict.Remove(typename);
			}
			else ui.gameObject.SetActive(false);
		}
	}

	public T GetUI<T>() where T : BaseUI
	{
		string typename = typeof(T).ToString();
		if (popdict.ContainsKey(typename)) return popdict[typename] as T;
		return null;
	}

	private T CreatePopUI<T>() where T : BaseUI
	{
		string typename = typeof(T).ToString();
		if (!popdict.ContainsKey(typename)) popdict[typename] = CreateUI<T>();
		return popdict[typename] as T;
	}

	private void HideAllPop()
	{
		// The values are copied first because CloseUI can remove entries from popdict, which would
		// break a direct enumeration. Keys are rebuilt from Type.Name, which equals the ToString
		// key for these global-namespace types.
		BaseUI[] uis = new BaseUI[popdict.Values.Count];
		popdict.Values.CopyTo(uis, 0);
		foreach (BaseUI ui in uis)
		{
			CloseUI(ui.GetType().Name);
		}
	}

	public void ShowTip(string msg)
	{
		MsgUI.ShowTip(msg);
	}

	/// <summary>
	/// The UI is activated and placed under UIRoot with local position zero and scale one before
	/// Open runs, so Open sees the final layout.
	/// </summary>
	private void ShowUI(BaseUI ui)
	{
		ui.gameObject.SetActive(true);
		ui.transform.parent = UIRoot.transform;
		ui.transform.localPosition = Vector3.zero;
		ui.transform.localScale = Vector3.one;
		ui.Open();
	}

	/// <summary>
	/// Each call instantiates a new prefab copy, so caching is the caller's job. Example:
	/// UIGameSetting loads "ui/uigamesetting".
	/// </summary>
	private T CreateUI<T>() where T : BaseUI
	{
		Type t = typeof(T);
		string name = t.ToString().ToLower();
		GameObject go = GameObject.Instantiate(ResMgr.Instance.GetObj("ui/" + name, true)) as GameObject;
		return go.AddComponent<T>();
	}
}

/// <summary>
/// Match HUD main screen. The node fields are bound once in Init, and the helper objects keep
/// references to them for the lifetime of this screen.
/// </summary>
public class UIMatch : BaseUI
{
	public MatchUINode node;
	private UIShootStrength strengthui;

	private UIAttackAssist attackAssist;

	private UIMiniMap miniMap;

	private UIStartCountdown countdown;

	private UITimeScore timescore;

	private UIActTip acttip;
	private UIGoal goalui;

	private UIPlayerJoinTip playertipui;

	private UIAITip aitip;

	private UIReplay replay;


	private UIPlayerInput0 input0;

	private UIBallHolderSign holdersign;

	private UITouchInput touchInput;

	private UIMic uiMic;

	private UIPanel joystickFixPanel;

	protected override void OnAwake()
	{
		Init();
	}

	/// <summary>
	/// Tip objects are hidden before the helpers are built. The helpers then attach their own event
	/// handlers and initial visibility. The FPS label is shown only when GlobalCfg.IsAgent is
	/// false.
	/// </summary>
	private void Init()
	{
		node = new MatchUINode();
		node.InitListen(this.transform);
		node.GameObj_Tips.SetActive(false);
		node.GameObj_AITip.SetActive(false);
		node.GameObj_Replay.SetActive(false);
		node.GameObj_AttackAssist.SetActive(false);
		node.GameObj_IsOffSide.SetActive(false);
		node.GameObj_WaitingTip.SetActive(false);

		joystickFixPanel = node.GameObj_JoyStickFix.GetComponent<UIPanel>();

		node.Label_fps.gameObject.AddComponent<FPS>();
		HideInput();

		attackAssist = new UIAttackAssist(node);
		miniMap = new UIMiniMap(node);
		countdown = new UIStartCountdown(node, this);
		timescore = new UITimeScore(node);
		acttip = new UIActTip(node, this);
		goalui = new UIGoal(node, this);
		playertipui = new UIPlayerJoinTip(node);
		aitip = new UIAITip(node);
		replay = new UIReplay(node);
		input0 = new UIPlayerInput0(node);
		holdersign = new UIBallHolderSign(node);
		touchInput = new UITouchInput(node);
		uiMic = new UIMic(node);

		Singleton<MatchEventDispatcher>.Instance.AttachEvent(MatchEventKey.MiddleMatch, OnMiddle);
		Singleton<MatchEventDispatcher>.Instance.AttachEvent(MatchEventKey.Cut_Finish, OnGoalFinish);

		node.Label_fps.gameObject.SetActive(!GlobalCfg.IsAgent);

		node.m_Button_SkipWaiting.onClick = OnSkipWaiting;
		node.m_Button_Setting.onClick = OnSetting;

		strengthui = new UIShootStrength();
		strengthui.Init(node.UI_ShootStrengh);
		node.Obj_UI_ShootStrengh.SetActive(false);
	}

	private void OnSkipWaiting(BaseUIButton btn)
	{
		Singleton<GameModule>.Instance.SkipGoal();
	}

	private void OnSetting(BaseUIButton btn)
	{
		Singleton<UIManager>.Instance.OpenUI<UIGameSetting>();
	}

	/// <summary>
	/// The shoot-strength UI updates in every state. During Init nothing else runs. In OutMatch
	/// only the minimap and mic update. All other statuses run the full set, including the ping
	/// display.
	/// </summary>
	void Update()
	{
		strengthui.Update();
		if (Singleton<MatchManager>.Instance.currentStatus == MatchStatus.Init)
			return;

		miniMap.Update();
		uiMic.Update();

		if (Singleton<MatchManager>.Instance.currentStatus == MatchStatus.OutMatch)
			return;

		attackAssist.Update();
		timescore.Update();
		holdersign.Update();
		touchInput.Update();
		UpdateNetStat();
	}

	/// <summary>
	/// Used to raise or lower the fixed joystick panel. The default alpha is 0.35. Nothing happens
	/// if the node had no UIPanel.
	/// </summary>
	public void SetJoyStickDepth(int depth, float alpha = 0.35f)
	{
		if (joystickFixPanel != null)
		{
			joystickFixPanel.depth = depth;
			joystickFixPanel.alpha = alpha;
		}

	}

	private void UpdateNetStat()
	{
		int delay = Singleton<GameData>.Instance.ServerPing;
		node.Label_NetDelay.text = delay.ToString() + "MS";

		// Example ping values: 80 ms uses color 0, 150 ms uses color 1, and 250 ms uses color 2.
		// The limits are inclusive, so exactly 100 ms or 200 ms stays in the lower band.
		if (delay <= 100)
		{
			node.Sprite_NetDelay.color = UIUtil.NetStatColor0;
		}
		else if (delay <= 200)
		{
			node.Sprite_NetDelay.color = UIUtil.NetStatColor1;
		}
		else
		{
			node.Sprite_NetDelay.color = UIUtil.NetStatColor2;
		}
	}

	public void ShowInput()
	{
	}

	public void HideInput()
	{
	}

	/// <summary>
	/// The tutorial shows only the title; other modes show the full HUD. num is passed to the
	/// countdown as its start value. waiting controls the waiting tip until a MiddleMatch or
	/// Cut_Finish event hides it.
	/// </summary>
	public void StartMatch(int num, bool waiting)
	{
		if (MatchData.CurrentMode == message.GameMode.Tutorial)
		{
			node.GameObj_Title.SetActive(true);
		}
		else
		{
			ShowOther();
		}
		ShowInput();
		timescore.Reset();
		goalui.Reset();
		miniMap.SetMapping();
		aitip.Reset();
		acttip.Reset();
		countdown.StartCountdown(num, false);
		node.Label_StartDesc.text = "正在进入比赛";
		// The half label follows MatchTimer.SecondHalf, so a match entered during the second half
		// is labeled correctly.
		node.Label_T.text = TSingleton<MatchTimer>.Instance.SecondHalf ? "下半场" : "上半场";
		node.GameObj_WaitingTip.SetActive(waiting);
	}

	private void OnMiddle(MatchEventData data)
	{
		// The event's val0 is used as the half-time countdown value.
		MiddleMatch(data.val0);
		node.GameObj_WaitingTip.SetActive(false);
	}

	private void OnGoalFinish(MatchEventData data)
	{
		node.GameObj_WaitingTip.SetActive(false);
	}

	public void MiddleMatch(int num)
	{
		HideInput();
		countdown.StartCountdown(num, true);
		node.Label_StartDesc.text = "中场休息";
		// Half time always leads into the second half, so the label is fixed instead of read from
		// the timer.
		node.Label_T.text = "下半场";
	}

	public void HideOther()
	{
		node.GameObj_BallSign.SetActive(false);
		node.GameObj_Top.SetActive(false);
		node.GameObj_Field.SetActive(false);
		node.GameObj_Input.SetActive(false);
		node.GameObj_NetStat.SetActive(false);
		node.GameObj_IsOffSide.SetActive(false);
		node.GameObj_AttackAssist.SetActive(false);
		node.GameObj_ActTip.SetActive(false);
		node.GameObj_Title.SetActive(true);
		node.Obj_UI_ShootStrengh.SetActive(false);
	}

	public void ShowOther()
	{
		node.GameObj_BallSign.SetActive(true);
		node.GameObj_Top.SetActive(true);
		node.GameObj_Field.SetActive(true);
		node.GameObj_Input.SetActive(true);
		// Outside the tutorial the network stat and voice objects are shown. The tutorial hides
		// both.
		node.GameObj_NetStat.SetActive(!(MatchData.CurrentMode == message.GameMode.Tutorial));
		node.GameObj_IsOffSide.SetActive(true);
		node.GameObj_AttackAssist.SetActive(true);
		node.GameObj_ActTip.SetActive(true);
		node.GameObj_Title.SetActive(true);
		if (MatchData.CurrentMode == message.GameMode.Tutorial)
		{
			node.GameObj_Voice.SetActive(false);
		}
		else
		{
			node.GameObj_Voice.SetActive(true);
		}
	}
}

/// <summary>
/// Animated "auto managed" tip. It cycles four dot frames every 0.3 s, and on each AIManaged event
/// its visibility follows GameData.IsAIManaged.
/// </summary>
public class UIAITip
{
	private MatchUINode node;
	private UITextAnim txtanim;

	public UIAITip(MatchUINode node)
	{
		this.node = node;
		txtanim = node.Label_AITip.gameObject.AddComponent<UITextAnim>();
		txtanim.Interval = 0.3f;
		txtanim.Txts = new string[]{
			"自动托管中",
			"自动托管中.",
			"自动托管中..",
			"自动托管中...",
		};
		node.GameObj_AITip.gameObject.SetActive(false);
		Singleton<MatchEventDispatcher>.Instance.AttachEvent(MatchEventKey.AIManaged, OnAIManaged);
	}

	public void Reset()
	{
		node.GameObj_AITip.gameObject.SetActive(false);
	}

	private void OnAIManaged(MatchEventData data)
	{
		node.GameObj_AITip.SetActive(Singleton<GameData>.Instance.IsAIManaged);
	}
}

/// <summary>
/// Action tip that shows one of three level sprites above a player for 0.6 s. The coroutine runs on
/// the owning BaseUI, because this class is not a MonoBehaviour.
/// </summary>
public class UIActTip
{
	private MatchUINode node;

	private BaseUI mainui;

	private IEnumerator showtip;

	public UIActTip(MatchUINode node, BaseUI mainui)
	{
		this.node = node;
		this.mainui = mainui;
		node.Sprite_ActTip.gameObject.SetActive(false);
		Singleton<MatchEventDispatcher>.Instance.AttachEvent(MatchEventKey.ActTip, OnActTip);
		node.Sprite_ActTip.GetComponent<UIPlayTween>().resetIfDisabled = true;
		node.Sprite_ActTip.GetComponent<UIPlayTween>().resetOnPlay = true;
	}

	public void Reset()
	{
		node.Sprite_ActTip.gameObject.SetActive(false);
	}

	private void OnActTip(MatchEventData data)
	{
		// val0 is the player id used for position, and val1 is the tip level.
		MatchPlayer player = TSingleton<MatchPlayerManager>.Instance.GetPlayer(data.val0);
		node.GameObj_ActTip.transform.position = MatchUtil.Scene2UI(player.transform.position);
		ShowTip(data.val1);
	}

	public void ShowTip(int level)
	{
		// Levels other than 1 to 3 keep whatever sprite name was set last.
		if (level == 2)
		{
			node.Sprite_ActTip.spriteName = "text_2";
		}
		else if (level == 3)
		{
			node.Sprite_ActTip.spriteName = "text_3";
		}
		else if (level == 1)
		{
			node.Sprite_ActTip.spriteName = "text_1";
		}
		if (mainui == null) return;

		node.Sprite_ActTip.gameObject.SetActive(true);
		// A running tip is stopped and restarted, so a rapid second tip gets its full 0.6 s
		// instead of being hidden early by the first coroutine.
		if (showtip != null) mainui.StopCoroutine(showtip);
		showtip = _showtip();
		mainui.StartCoroutine(showtip);
	}

	IEnumerator _showtip()
	{
		node.Sprite_ActTip.GetComponent<UIPlayTween>().Play(true);
		yield return new WaitForSeconds(0.6f);
		node.Sprite_ActTip.gameObject.SetActive(false);
	}
}

/// <summary>
/// Each frame it places the attack-assist marker on a partner chosen from a fixed id table, and
/// places offside markers over every non-keeper, non-holder player that is not defending and that
/// IsOffSide reports.
/// </summary>
public class UIAttackAssist
{
	private MatchUINode node;

	private Dictionary<int, UISprite> isOffSideSprite = new Dictionary<int, UISprite>();

	private bool isOffSide;
	private int offSidePlayerID;
	private UISprite offSideSprite;
	private MatchPlayer attackAssist;
	/// <summary>
	/// Rebuilt every frame by UpdatePlayerPositionInfo. Index 0 holds the home team's rearmost
	/// non-keeper and index 1 the other team's.
	/// </summary>
	private Dictionary<int, MatchPlayer> lastPlayerInTeam;

	public UIAttackAssist(MatchUINode node)
	{
		this.node = node;
		isOffSideSprite[1] = node.Sprite_IsOffSide1;
		isOffSideSprite[2] = node.Sprite_IsOffSide2;
		isOffSideSprite[3] = node.Sprite_IsOffSide3;
		isOffSideSprite[4] = node.Sprite_IsOffSide4;
	}

	public void Update()
	{
		if (Singleton<MatchData>.Instance.InDefend())
		{
			if (MatchData.CurrentMode == message.GameMode.Free3v3 || MatchData.CurrentMode == message.GameMode.Free3v3_Small || MatchData.CurrentMode == message.GameMode.Tutorial)
			{
				ShowFree3v3();
			}
			else
			{
				ShowFree4v4();
			}
		}
		else
		{
			node.GameObj_AttackAssist.SetActive(false);
		}

		// Positions are refreshed before the loop, so the offside checks use this frame's
		// last-defender positions.
		UpdatePlayerPositionInfo();
		foreach (var item in isOffSideSprite.Values)
		{
			item.gameObject.SetActive(false);
		}
		foreach (MatchPlayer player in TSingleton<MatchPlayerManager>.Instance.Players)
		{
			if (Singleton<MatchData>.Instance.GetPos(player.PlayerID) == PlayerPos.GK ||
				Singleton<MatchData>.Instance.CurrentHolder == player.PlayerID)
			{
				continue;
			}
			if (!Singleton<MatchData>.Instance.InDefend(player.PlayerID))
			{
				// This picks the opposing team's entry: a home player (index 1) is compared with
				// the away team's last player, and vice versa.
				int teamidx = 0;
				if (Singleton<MatchData>.Instance.IsHomeTeam(player.PlayerID))
				{
					teamidx = 1;
				}
				isOffSide = IsOffSide(player.PlayerID, player.transform.position, lastPlayerInTeam[teamidx].transform.position);
				if (isOffSide)
				{
					if (MatchData.CurrentMode == message.GameMode.Free3v3 || MatchData.CurrentMode == message.GameMode.Free3v3_Small || MatchData.CurrentMode == message.GameMode.Tutorial)
					{
						// Player ids are folded onto marker keys 1 to 4. Example: in 4v4, player 7
						// gives 7 % 5 = 2 and uses Sprite_IsOffSide2; in 3v3, player 6 gives 6 % 4
						// = 2.
						offSidePlayerID = player.PlayerID % 4;
					}
					else
					{
						offSidePlayerID = player.PlayerID % 5;
					}
					offSideSprite = isOffSideSprite[offSidePlayerID];
					offSideSprite.gameObject.SetActive(true);
					// The 2.35 vertical offset places the marker above the player's head before
					// projecting to the UI. CheckHold and the ball sign use the same offset.
					Vector3 pos = player.transform.position + new Vector3(0, 2.35f, 0);
					Vector3 sceneToGui = MatchUtil.Scene2UI(pos);
					offSideSprite.transform.position = sceneToGui;
				}
			}
		}
	}

	private void ShowFree3v3()
	{
		// Ids missing from the table leave attackAssist at its previous value.
		switch (TSingleton<MatchPlayerManager>.Instance.SelfPlayer.PlayerID)
		{
			case 1:
				attackAssist = TSingleton<MatchPlayerManager>.Instance.GetPlayer(6);
				break;
			case 2:
				attackAssist = TSingleton<MatchPlayerManager>.Instance.GetPlayer(5);
				break;
			case 5:
				attackAssist = TSingleton<MatchPlayerManager>.Instance.GetPlayer(2);
				break;
			case 6:
				attackAssist = TSingleton<MatchPlayerManager>.Instance.GetPlayer(1);
				break;
		}
		CheckHold();
	}

	private void ShowFree4v4()
	{
		switch (TSingleton<MatchPlayerManager>.Instance.SelfPlayer.PlayerID)
		{
			case 1:
				attackAssist = TSingleton<MatchPlayerManager>.Instance.GetPlayer(9);
				break;
			case 2:
				attackAssist = TSingleton<MatchPlayerManager>.Instance.GetPlayer(8);
				break;
			case 3:
				attackAssist = TSingleton<MatchPlayerManager>.Instance.GetPlayer(7);
				break;
			case 4:
				attackAssist = TSingleton<MatchPlayerManager>.Instance.GetPlayer(6);
				break;
			case 6:
				attackAssist = TSingleton<MatchPlayerManager>.Instance.GetPlayer(4);
				break;
			case 7:
				attackAssist = TSingleton<MatchPlayerManager>.Instance.GetPlayer(3);
				break;
			case 8:
				attackAssist = TSingleton<MatchPlayerManager>.Instance.GetPlayer(2);
				break;
			case 9:
				attackAssist = TSingleton<MatchPlayerManager>.Instance.GetPlayer(1);
				break;
		}
		CheckHold();
	}

	private void CheckHold()
	{
		// The marker is hidden when there is no assist player or when that player already holds
		// the ball.
		if (attackAssist != null && attackAssist.PlayerID != Singleton<MatchData>.Instance.CurrentHolder)
		{
			node.GameObj_AttackAssist.SetActive(true);
			Vector3 pos = attackAssist.transform.position + new Vector3(0, 2.35f, 0);
			Vector3 sceneToGui = MatchUtil.Scene2UI(pos);
			node.GameObj_AttackAssist.transform.position = sceneToGui;
		}
		else
		{
			node.GameObj_AttackAssist.SetActive(false);
		}
	}

	/// <summary>
	/// 是否越位 （防守方跨越最后一个防守队员则越位） 原违规越位判断  修改成不踩线 违规     
	/// </summary>
	/// <param name="playerID"></param>
	/// <param name="recieverPos"></param>
	/// <param name="lastPlayerPos"></param>
	/// <returns></returns>
	private bool IsOffSide(int playerID, Vector3 recieverPos, Vector3 lastPlayerPos)
	{
		// fieldPos maps z from 0 to FieldSize.y onto -1 to 1. Multiplied by the attack direction,
		// it is positive only in the half the player attacks toward, so players in their own half
		// are never offside. After that, a ball within 15 units rules offside out. Example with
		// attackWay 1, a receiver in the attacking half far from the ball: last defender at z 10,
		// receiver at 10.5 gives 11 >= 10.5, not offside. A receiver at 12 with the ball at 5 is
		// offside.
		float attackWay = GetAttackWay(playerID);
		float fieldPos = Mathf.Clamp(recieverPos.z / MatchUtil.FieldSize.y, 0, 1) * 2 - 1;
		float defSide = fieldPos * attackWay;
		if (defSide <= 0) return false;
		Vector3 ballpos = Ball.instance.transform.position;
		if (GCore.MathUnity.GetDistance2D(ballpos, recieverPos) <= 15f) return false;
		float ballSide = ballpos.z * attackWay;
		float recieverSide = recieverPos.z * attackWay;
		float lastPlayerSide = lastPlayerPos.z * attackWay;
		float corrVal = 1 * attackWay; // 修正值 踩线违规
		if (lastPlayerSide + corrVal >= recieverSide) return false;
		if (ballSide >= recieverSide) return false;
		return true;
	}

	private int GetAttackWay(int playerID)
	{
		// Left-attacking players get -1, so multiplying z by it makes "further forward" always a
		// larger number.
		if (Singleton<MatchData>.Instance.GetAttackSide(playerID) == AttackSide.Left)
		{
			return -1;
		}
		return 1;
	}

	private void UpdatePlayerPositionInfo()
	{
		lastPlayerInTeam = new Dictionary<int, MatchPlayer>();
		// Seeds differ per index: index 0 starts at MaxValue and index 1 at MinValue. A player
		// replaces the stored entry when its z times its attack way is below the stored z times
		// the same attack way.
		float[] minPos = new float[2] { float.MaxValue, float.MinValue };
		Vector3 pos;
		foreach (MatchPlayer player in TSingleton<MatchPlayerManager>.Instance.Players)
		{
			pos = player.transform.position;
			int attackway = GetAttackWay(player.PlayerID);
			// Goalkeepers are skipped, so each team's last player is its rearmost outfield player
			// along its attack direction.
			if (Singleton<MatchData>.Instance.GetPos(player.PlayerID) != PlayerPos.GK)
			{
				int teamidx = 1;
				if (Singleton<MatchData>.Instance.IsHomeTeam(player.PlayerID))
				{
					teamidx = 0;
				}
				if (pos.z * attackway < minPos[teamidx] * attackway)
				{
					minPos[teamidx] = pos.z;
					lastPlayerInTeam[teamidx] = player;
				}
			}
		}
	}
}

/// <summary>
/// Ball-owner marker. It is hidden unless an owner is known and the match is Playing. It spins
/// while the ball is within BLINK_DIST (2 units) of the owner and blinks once the ball is farther
/// away, for example after a pass.
/// </summary>
public class UIBallHolderSign
{
	private MatchUINode node;
	private MatchPlayer ballOwner;

	private GameObject SpinObj;
	private GameObject BlinkObj;

	public UIBallHolderSign(MatchUINode node)
	{
		this.node = node;
		ballOwner = null;
		SpinObj = node.GameObj_BallSign.transform.Find("SpriteSpin").gameObject;
		BlinkObj = node.GameObj_BallSign.transform.Find("SpriteBlink").gameObject;
		Singleton<MatchEventDispatcher>.Instance.AttachEvent(MatchEventKey.OwnerChange, OnOwnerChange);
	}
	static float BLINK_DIST = 2f;
	public void Update()
	{
		if (ballOwner == null || Singleton<MatchManager>.Instance.currentStatus != MatchStatus.Playing)
		{
			SpinObj.SetActive(false);
			BlinkObj.SetActive(false);
			return;
		}

		float fDist = Vector3.Distance(Ball.instance.transform.position, ballOwner.transform.position);
		if (fDist <= BLINK_DIST)
		{
			SpinObj.SetActive(true);
			BlinkObj.SetActive(false);
		}
		else
		{
			SpinObj.SetActive(false);
			BlinkObj.SetActive(true);
		}

		Vector3 pos = ballOwner.transform.position + new Vector3(0, 2.35f, 0);
		Vector3 sceneToGui = MatchUtil.Scene2UI(pos);
		node.GameObj_BallSign.transform.position = sceneToGui;
	}

	private void OnOwnerChange(MatchEventData data)
	{
		// The owner is taken from the event's val0 player id and kept until the next OwnerChange
		// event.
		ballOwner = TSingleton<MatchPlayerManager>.Instance.GetPlayer(data.val0);
	}
}
