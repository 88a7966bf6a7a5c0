/*
 * Binds the in-match HUD's widgets to typed public fields and registers its ten buttons under
 * event ids, so match code can set labels, sprites, sliders and overlays directly. It also owns a
 * nested ShootStrenghUINode, which is created together with this object. That node is initialised
 * from a child of the same root before any of this panel's fields are bound. InitListen must be
 * called with the HUD root: it stores the root for RootTrans, reads the root's UIRefrence, fetches
 * each widget by a string key and finally calls RegButtonEvent, which reads that same UIRefrence.
 */
using UnityEngine;

public class MatchUINode : BaseNodeMap
{
	/// <summary>
	/// Event ids passed to RegButton. Each one is the GameObject lookup key with ShootStrengh_ in
	/// front, so Button_Mic becomes ShootStrengh_Button_Mic. Code that handles these buttons must
	/// compare against these constants, with this prefix, rather than one built from the class
	/// name.
	/// </summary>
	public const string Button_Button1 = "ShootStrengh_Button_Button1";
	public const string Button_Button2 = "ShootStrengh_Button_Button2";
	public const string Button_Button3 = "ShootStrengh_Button_Button3";
	public const string Button_SkipGoal = "ShootStrengh_Button_SkipGoal";
	public const string Button_Setting = "ShootStrengh_Button_Setting";
	public const string Button_SkipReplay = "ShootStrengh_Button_SkipReplay";
	public const string Button_SkipWaiting = "ShootStrengh_Button_SkipWaiting";
	public const string Button_ToggleInput0 = "ShootStrengh_Button_ToggleInput0";
	public const string Button_Mic = "ShootStrengh_Button_Mic";
	public const string Button_NotMic = "ShootStrengh_Button_NotMic";

	/// <summary>
	/// Reference table of the HUD root. It is set in InitListen and read again by RegButtonEvent,
	/// so the lookups and button registration always use the same table.
	/// </summary>
	private  UIRefrence m_UIRefrence;

	/// <summary>
	/// Root passed to InitListen. It stays null until a call with a non-null root.
	/// </summary>
	private Transform rootTrans;
	/// <summary>
	/// Returns the stored root. The private setter discards any value it is given, so only
	/// InitListen changes what this returns.
	/// </summary>
	public Transform RootTrans
	{
		get 
		{ 
			return rootTrans;
		}
		private set
		{ 
		}
	}
	
	/// <summary>
	/// Created along with this node, so the field itself is never null. Its own widgets stay
	/// unbound until InitListen initialises it from the UI_ShootStrengh child.
	/// </summary>
	public ShootStrenghUINode UI_ShootStrengh = new ShootStrenghUINode();	//UI_ShootStrengh
	/// <summary>
	/// Filled from the key UI_ShootStrengh, which is the one lookup here whose key differs from the
	/// field name.
	/// </summary>
	public GameObject Obj_UI_ShootStrengh;	//Obj_UI_ShootStrengh
	public GameObject GameObj_BallSign;	//GameObj_BallSign
	public GameObject GameObj_Tips;	//GameObj_Tips
	public UISprite Sprite_PosBg;	//Sprite_PosBg
	public UILabel Label_Pos;	//Label_Pos
	public UILabel Label_MatchMsg;	//Label_MatchMsg
	public GameObject GameObj_Top;	//GameObj_Top
	public UILabel Label_OponentTeam;	//Label_OponentTeam
	public UILabel Label_SelfTeam;	//Label_SelfTeam
	public UILabel Label_Score;	//Label_Score
	public UILabel Label_Time;	//Label_Time
	public UILabel Label_T;	//Label_T
	public GameObject GameObj_Field;	//GameObj_Field
	public GameObject GameObj_Players;	//GameObj_Players
	/// <summary>
	/// Twelve sprites p0 to p11, with Sprite_control and Sprite_ball declared between p7 and p8.
	/// Each is fetched under its own name, so declaration order does not affect the lookups.
	/// </summary>
	public UISprite Sprite_p0;	//Sprite_p0
	public UISprite Sprite_p1;	//Sprite_p1
	public UISprite Sprite_p2;	//Sprite_p2
	public UISprite Sprite_p3;	//Sprite_p3
	public UISprite Sprite_p4;	//Sprite_p4
	public UISprite Sprite_p5;	//Sprite_p5
	public UISprite Sprite_p6;	//Sprite_p6
	public UISprite Sprite_p7;	//Sprite_p7
	public UISprite Sprite_control;	//Sprite_control
	public UISprite Sprite_ball;	//Sprite_ball
	public UISprite Sprite_p8;	//Sprite_p8
	public UISprite Sprite_p9;	//Sprite_p9
	public UISprite Sprite_p10;	//Sprite_p10
	public UISprite Sprite_p11;	//Sprite_p11
	public GameObject GameObj_Input;	//GameObj_Input
	public GameObject GameObj_JoyStick;	//GameObj_JoyStick
	public GameObject GameObj_JoyStickFix;	//GameObj_JoyStickFix
	public GiantUIButton m_Button_Button1;	// 游戏内button1
	public GiantUIButton m_Button_Button2;	// 游戏内button2
	public GiantUIButton m_Button_Button3;	// 游戏内button3
	public UILabel Label_fps;	//Label_fps
	public GameObject GameObj_MatchStart;	//GameObj_MatchStart
	public GameObject GameObj_CountDown;	//GameObj_CountDown
	public UILabel Label_StartDesc;	//Label_StartDesc
	public GameObject GameObj_ActTip;	//GameObj_ActTip
	public UISprite Sprite_ActTip;	//Sprite_ActTip
	public GameObject GameObj_Goal;	//GameObj_Goal
	public GiantUIButton m_Button_SkipGoal;	// 点击进球后可以跳过动画
	/// <summary>
	/// Goal overlay widgets come in two indexed sets, 0 and 1. Each set has a position background,
	/// a position label, a name and a number, and the index is part of every key.
	/// </summary>
	public UITexture Texture_GoalPlayer;	//Texture_GoalPlayer
	public UISprite Sprite_GoalerPos0bg;	//Sprite_GoalerPos0bg
	public UILabel Label_GoalerPos0;	//Label_GoalerPos0
	public UILabel Label_GoalerName0;	//Label_GoalerName0
	public UILabel Label_GoalerNumber0;	//Label_GoalerNumber0
	public UISprite Sprite_GoalerPos1bg;	//Sprite_GoalerPos1bg
	public UILabel Label_GoalerPos1;	//Label_GoalerPos1
	public UILabel Label_GoalerName1;	//Label_GoalerName1
	public UILabel Label_GoalerNumber1;	//Label_GoalerNumber1
	public GameObject GameObj_Goal2;	//GameObj_Goal2
	/// <summary>
	/// The left and right score each use three sprite pairs, and every _1 sprite is a separate key
	/// beside its plain twin.
	/// </summary>
	public UISprite Sprite_LeftScore;	//Sprite_LeftScore
	public UISprite Sprite_LeftScore_1;	//Sprite_LeftScore_1
	public UISprite Sprite_LeftScore0;	//Sprite_LeftScore0
	public UISprite Sprite_LeftScore0_1;	//Sprite_LeftScore0_1
	public UISprite Sprite_LeftScore1;	//Sprite_LeftScore1
	public UISprite Sprite_LeftScore1_1;	//Sprite_LeftScore1_1
	public UILabel Label_HomeTeamName;	//Label_HomeTeamName
	public UILabel Label_AwayTeamName;	//Label_AwayTeamName
	public UISprite Sprite_RightScore1;	//Sprite_RightScore1
	public UISprite Sprite_RightScore1_1;	//Sprite_RightScore1_1
	public UISprite Sprite_RightScore0;	//Sprite_RightScore0
	public UISprite Sprite_RightScore0_1;	//Sprite_RightScore0_1
	public UISprite Sprite_RightScore;	//Sprite_RightScore
	public UISprite Sprite_RightScore_1;	//Sprite_RightScore_1
	public GameObject GameObj_Title;	//GameObj_Title
	public UISprite Sprite_BlackBG;	//Sprite_BlackBG
	public UILabel Label_GameStart;	//Label_GameStart
	public GameObject GameObj_NetStat;	//GameObj_NetStat
	public UISprite Sprite_NetDelay;	//Sprite_NetDelay
	public UILabel Label_NetDelay;	//Label_NetDelay
	public GiantUIButton m_Button_Setting;	// 打开设置
	public GameObject GameObj_AITip;	//GameObj_AITip
	public UISprite Sprite_Bg;	//Sprite_Bg
	public UILabel Label_AITip;	//Label_AITip
	public GameObject GameObj_Replay;	//GameObj_Replay
	public UILabel Label_ReplayTip;	//Label_ReplayTip
	public GiantUIButton m_Button_SkipReplay;	// 点击时可以跳过动画
	public GameObject GameObj_AttackAssist;	//GameObj_AttackAssist
	public UISprite Sprite_AttackAssist;	//Sprite_AttackAssist
	public GameObject GameObj_IsOffSide;	//GameObj_IsOffSide
	/// <summary>
	/// Four numbered offside sprites, each bound separately.
	/// </summary>
	public UISprite Sprite_IsOffSide1;	//Sprite_IsOffSide1
	public UISprite Sprite_IsOffSide2;	//Sprite_IsOffSide2
	public UISprite Sprite_IsOffSide3;	//Sprite_IsOffSide3
	public UISprite Sprite_IsOffSide4;	//Sprite_IsOffSide4
	public GameObject GameObj_WaitingTip;	//GameObj_WaitingTip
	public UISprite Sprite_WaitingBg;	//Sprite_WaitingBg
	public UILabel Label_WaitingTip;	//Label_WaitingTip
	public GiantUIButton m_Button_SkipWaiting;	// 点击时可以跳过黑幕过程时间
	public GameObject GameObj_TouchInput;	//GameObj_TouchInput
	public GiantUIButton m_Button_ToggleInput0;	// 按下这个按钮可以切换两种input的操作
	public GameObject GameObj_Voice;	//GameObj_Voice
	public GiantUIButton m_Button_Mic;	// 说话按钮
	public UISprite Sprite_MicBG;	//Sprite_MicBG
	public UISprite Sprite_Mic;	//Sprite_Mic
	public UILabel Label_MicTimer;	//Label_MicTimer
	/// <summary>
	/// Own speaking slider and timer, kept apart from the playback widgets declared after them.
	/// </summary>
	public UISlider Slider_SelfMicSpeak;	//Slider_SelfMicSpeak
	public UILabel Label_SelfMicSpeakTimer;	//Label_SelfMicSpeakTimer
	public GameObject GameObj_PlayMic;	//GameObj_PlayMic
	public UISprite Sprite_PlayMic;	//Sprite_PlayMic
	public UILabel Label_PlayMicName;	//Label_PlayMicName
	public GiantUIButton m_Button_NotMic;	//m_Button_NotMic
	/// <summary>
	/// Only the nested node is created here. The widget and button fields wait for InitListen.
	/// </summary>
	public MatchUINode()
	{
	}
	
	/// <summary>
	/// Precondition: the root carries a UIRefrence with a UI_ShootStrengh entry, because that
	/// entry's transform is read before any other field is set. If that read throws, none of this
	/// panel's widgets are bound and no button is registered.
	/// </summary>
	public void InitListen(Transform rootTrans)
	{
		if (rootTrans != null)
		{
			// Stored first, so RootTrans already returns the root even if a later lookup throws.
			this.rootTrans = rootTrans;
			m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
			// The nested node initialises from the child's transform before any widget of this
			// panel is bound. The .transform access throws if the lookup yields no object.
			this.UI_ShootStrengh.InitListen(m_UIRefrence.GetRefrence<GameObject>("UI_ShootStrengh").transform);
			// Fetches the same key a second time to keep the GameObject itself, separate from the
			// transform handed to the nested node.
			this.Obj_UI_ShootStrengh = m_UIRefrence.GetRefrence<GameObject>("UI_ShootStrengh");
			this.GameObj_BallSign = m_UIRefrence.GetRefrence<GameObject>("GameObj_BallSign");
			this.GameObj_Tips = m_UIRefrence.GetRefrence<GameObject>("GameObj_Tips");
			this.Sprite_PosBg = m_UIRefrence.GetRefrence<UISprite>("Sprite_PosBg");
			this.Label_Pos = m_UIRefrence.GetRefrence<UILabel>("Label_Pos");
			this.Label_MatchMsg = m_UIRefrence.GetRefrence<UILabel>("Label_MatchMsg");
			this.GameObj_Top = m_UIRefrence.GetRefrence<GameObject>("GameObj_Top");
			this.Label_OponentTeam = m_UIRefrence.GetRefrence<UILabel>("Label_OponentTeam");
			this.Label_SelfTeam = m_UIRefrence.GetRefrence<UILabel>("Label_SelfTeam");
			this.Label_Score = m_UIRefrence.GetRefrence<UILabel>("Label_Score");
			this.Label_Time = m_UIRefrence.GetRefrence<UILabel>("Label_Time");
			this.Label_T = m_UIRefrence.GetRefrence<UILabel>("Label_T");
			this.GameObj_Field = m_UIRefrence.GetRefrence<GameObject>("GameObj_Field");
			this.GameObj_Players = m_UIRefrence.GetRefrence<GameObject>("GameObj_Players");
			// Keys equal the field names exactly, so a renamed widget in the UIRefrence needs only
			// its string changed here.
			this.Sprite_p0 = m_UIRefrence.GetRefrence<UISprite>("Sprite_p0");
			this.Sprite_p1 = m_UIRefrence.GetRefrence<UISprite>("Sprite_p1");
			this.Sprite_p2 = m_UIRefrence.GetRefrence<UISprite>("Sprite_p2");
			this.Sprite_p3 = m_UIRefrence.GetRefrence<UISprite>("Sprite_p3");
			this.Sprite_p4 = m_UIRefrence.GetRefrence<UISprite>("Sprite_p4");
			this.Sprite_p5 = m_UIRefrence.GetRefrence<UISprite>("Sprite_p5");
			this.Sprite_p6 = m_UIRefrence.GetRefrence<UISprite>("Sprite_p6");
			this.Sprite_p7 = m_UIRefrence.GetRefrence<UISprite>("Sprite_p7");
			this.Sprite_control = m_UIRefrence.GetRefrence<UISprite>("Sprite_control");
			this.Sprite_ball = m_UIRefrence.GetRefrence<UISprite>("Sprite_ball");
			this.Sprite_p8 = m_UIRefrence.GetRefrence<UISprite>("Sprite_p8");
			this.Sprite_p9 = m_UIRefrence.GetRefrence<UISprite>("Sprite_p9");
			this.Sprite_p10 = m_UIRefrence.GetRefrence<UISprite>("Sprite_p10");
			this.Sprite_p11 = m_UIRefrence.GetRefrence<UISprite>("Sprite_p11");
			this.GameObj_Input = m_UIRefrence.GetRefrence<GameObject>("GameObj_Input");
			this.GameObj_JoyStick = m_UIRefrence.GetRefrence<GameObject>("GameObj_JoyStick");
			this.GameObj_JoyStickFix = m_UIRefrence.GetRefrence<GameObject>("GameObj_JoyStickFix");
			this.Label_fps = m_UIRefrence.GetRefrence<UILabel>("Label_fps");
			this.GameObj_MatchStart = m_UIRefrence.GetRefrence<GameObject>("GameObj_MatchStart");
			this.GameObj_CountDown = m_UIRefrence.GetRefrence<GameObject>("GameObj_CountDown");
			this.Label_StartDesc = m_UIRefrence.GetRefrence<UILabel>("Label_StartDesc");
			this.GameObj_ActTip = m_UIRefrence.GetRefrence<GameObject>("GameObj_ActTip");
			this.Sprite_ActTip = m_UIRefrence.GetRefrence<UISprite>("Sprite_ActTip");
			this.GameObj_Goal = m_UIRefrence.GetRefrence<GameObject>("GameObj_Goal");
			// Unlike the sprite lookups, this one uses the UITexture type.
			this.Texture_GoalPlayer = m_UIRefrence.GetRefrence<UITexture>("Texture_GoalPlayer");
			this.Sprite_GoalerPos0bg = m_UIRefrence.GetRefrence<UISprite>("Sprite_GoalerPos0bg");
			this.Label_GoalerPos0 = m_UIRefrence.GetRefrence<UILabel>("Label_GoalerPos0");
			this.Label_GoalerName0 = m_UIRefrence.GetRefrence<UILabel>("Label_GoalerName0");
			this.Label_GoalerNumber0 = m_UIRefrence.GetRefrence<UILabel>("Label_GoalerNumber0");
			this.Sprite_GoalerPos1bg = m_UIRefrence.GetRefrence<UISprite>("Sprite_GoalerPos1bg");
			this.Label_GoalerPos1 = m_UIRefrence.GetRefrence<UILabel>("Label_GoalerPos1");
			this.Label_GoalerName1 = m_UIRefrence.GetRefrence<UILabel>("Label_GoalerName1");
			this.Label_GoalerNumber1 = m_UIRefrence.GetRefrence<UILabel>("Label_GoalerNumber1");
			this.GameObj_Goal2 = m_UIRefrence.GetRefrence<GameObject>("GameObj_Goal2");
			this.Sprite_LeftScore = m_UIRefrence.GetRefrence<UISprite>("Sprite_LeftScore");
			this.Sprite_LeftScore_1 = m_UIRefrence.GetRefrence<UISprite>("Sprite_LeftScore_1");
			this.Sprite_LeftScore0 = m_UIRefrence.GetRefrence<UISprite>("Sprite_LeftScore0");
			this.Sprite_LeftScore0_1 = m_UIRefrence.GetRefrence<UISprite>("Sprite_LeftScore0_1");
			this.Sprite_LeftScore1 = m_UIRefrence.GetRefrence<UISprite>("Sprite_LeftScore1");
			this.Sprite_LeftScore1_1 = m_UIRefrence.GetRefrence<UISprite>("Sprite_LeftScore1_1");
			this.Label_HomeTeamName = m_UIRefrence.GetRefrence<UILabel>("Label_HomeTeamName");
			this.Label_AwayTeamName = m_UIRefrence.GetRefrence<UILabel>("Label_AwayTeamName");
			this.Sprite_RightScore1 = m_UIRefrence.GetRefrence<UISprite>("Sprite_RightScore1");
			this.Sprite_RightScore1_1 = m_UIRefrence.GetRefrence<UISprite>("Sprite_RightScore1_1");
			this.Sprite_RightScore0 = m_UIRefrence.GetRefrence<UISprite>("Sprite_RightScore0");
			this.Sprite_RightScore0_1 = m_UIRefrence.GetRefrence<UISprite>("Sprite_RightScore0_1");
			this.Sprite_RightScore = m_UIRefrence.GetRefrence<UISprite>("Sprite_RightScore");
			this.Sprite_RightScore_1 = m_UIRefrence.GetRefrence<UISprite>("Sprite_RightScore_1");
			this.GameObj_Title = m_UIRefrence.GetRefrence<GameObject>("GameObj_Title");
			this.Sprite_BlackBG = m_UIRefrence.GetRefrence<UISprite>("Sprite_BlackBG");
			this.Label_GameStart = m_UIRefrence.GetRefrence<UILabel>("Label_GameStart");
			this.GameObj_NetStat = m_UIRefrence.GetRefrence<GameObject>("GameObj_NetStat");
			this.Sprite_NetDelay = m_UIRefrence.GetRefrence<UISprite>("Sprite_NetDelay");
			this.Label_NetDelay = m_UIRefrence.GetRefrence<UILabel>("Label_NetDelay");
			this.GameObj_AITip = m_UIRefrence.GetRefrence<GameObject>("GameObj_AITip");
			this.Sprite_Bg = m_UIRefrence.GetRefrence<UISprite>("Sprite_Bg");
			this.Label_AITip = m_UIRefrence.GetRefrence<UILabel>("Label_AITip");
			this.GameObj_Replay = m_UIRefrence.GetRefrence<GameObject>("GameObj_Replay");
			this.Label_ReplayTip = m_UIRefrence.GetRefrence<UILabel>("Label_ReplayTip");
			this.GameObj_AttackAssist = m_UIRefrence.GetRefrence<GameObject>("GameObj_AttackAssist");
			this.Sprite_AttackAssist = m_UIRefrence.GetRefrence<UISprite>("Sprite_AttackAssist");
			this.GameObj_IsOffSide = m_UIRefrence.GetRefrence<GameObject>("GameObj_IsOffSide");
			this.Sprite_IsOffSide1 = m_UIRefrence.GetRefrence<UISprite>("Sprite_IsOffSide1");
			this.Sprite_IsOffSide2 = m_UIRefrence.GetRefrence<UISprite>("Sprite_IsOffSide2");
			this.Sprite_IsOffSide3 = m_UIRefrence.GetRefrence<UISprite>("Sprite_IsOffSide3");
			this.Sprite_IsOffSide4 = m_UIRefrence.GetRefrence<UISprite>("Sprite_IsOffSide4");
			this.GameObj_WaitingTip = m_UIRefrence.GetRefrence<GameObject>("GameObj_WaitingTip");
			this.Sprite_WaitingBg = m_UIRefrence.GetRefrence<UISprite>("Sprite_WaitingBg");
			this.Label_WaitingTip = m_UIRefrence.GetRefrence<UILabel>("Label_WaitingTip");
			this.GameObj_TouchInput = m_UIRefrence.GetRefrence<GameObject>("GameObj_TouchInput");
			this.GameObj_Voice = m_UIRefrence.GetRefrence<GameObject>("GameObj_Voice");
			this.Sprite_MicBG = m_UIRefrence.GetRefrence<UISprite>("Sprite_MicBG");
			this.Sprite_Mic = m_UIRefrence.GetRefrence<UISprite>("Sprite_Mic");
			this.Label_MicTimer = m_UIRefrence.GetRefrence<UILabel>("Label_MicTimer");
			// The slider lookup is typed UISlider and must match the stored component type.
			this.Slider_SelfMicSpeak = m_UIRefrence.GetRefrence<UISlider>("Slider_SelfMicSpeak");
			this.Label_SelfMicSpeakTimer = m_UIRefrence.GetRefrence<UILabel>("Label_SelfMicSpeakTimer");
			this.GameObj_PlayMic = m_UIRefrence.GetRefrence<GameObject>("GameObj_PlayMic");
			this.Sprite_PlayMic = m_UIRefrence.GetRefrence<UISprite>("Sprite_PlayMic");
			this.Label_PlayMicName = m_UIRefrence.GetRefrence<UILabel>("Label_PlayMicName");

		}
		// Called after the lookups, so m_UIRefrence holds this root's table. It also runs for a
		// null root and then uses whatever table an earlier call left.
		RegButtonEvent();
	}
	
	/// <summary>
	/// Binds each of the ten buttons. The object comes from the bare key, the event id comes from
	/// the matching constant, and the returned GiantUIButton is stored in the m_ field of the same
	/// name.
	/// </summary>
	private void RegButtonEvent()
	{
		// The three numbered buttons keep their number in both the lookup key and the id, for
		// example Button_Button2 and ShootStrengh_Button_Button2.
		m_Button_Button1 = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_Button1"), Button_Button1);
		m_Button_Button2 = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_Button2"), Button_Button2);
		m_Button_Button3 = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_Button3"), Button_Button3);
		m_Button_SkipGoal = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_SkipGoal"), Button_SkipGoal);
		m_Button_Setting = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_Setting"), Button_Setting);
		m_Button_SkipReplay = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_SkipReplay"), Button_SkipReplay);
		m_Button_SkipWaiting = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_SkipWaiting"), Button_SkipWaiting);
		// Only ToggleInput0 is registered. The trailing 0 appears in the key, the constant and the
		// field alike.
		m_Button_ToggleInput0 = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_ToggleInput0"), Button_ToggleInput0);
		// Mic and NotMic are separate objects with separate ids, so a handler tells them apart by
		// id alone.
		m_Button_Mic = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_Mic"), Button_Mic);
		m_Button_NotMic = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_NotMic"), Button_NotMic);
	}
}
