/*
 * Enumerations of the game's message contracts. Under protobuf-net 2.x an enum value can only be
 * written if it is declared here, so every value that a peer sends must have a member. Members that
 * serve as a field's DefaultValue are 0, so a fresh variable of the type already holds the default.
 * MsgType is not sent itself: it names message ids that the client registers handlers for.
 */
namespace message
{
  /// <summary>
  /// Match kind asked for in m_login_tos.game_mode. Free3v3 is the normal 3-against-3 match.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"GameMode")]
  public enum GameMode
  {
    [global::ProtoBuf.ProtoEnum(Name=@"Free3v3")]
    Free3v3 = 1,

    [global::ProtoBuf.ProtoEnum(Name=@"Free3v3_Small")]
    Free3v3_Small = 2,

    [global::ProtoBuf.ProtoEnum(Name=@"Tutorial")]
    Tutorial = 3
  }

  /// <summary>
  /// Tutorial lesson of a match. The values are the tutorial ids of m_tutorial_complete_toc and
  /// m_tutorial_reset_toc: 2 is the dribbling lesson, 3 the passing lesson.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"GameModeDetail")]
  public enum GameModeDetail
  {
    [global::ProtoBuf.ProtoEnum(Name=@"Default")]
    Default = 0,

    [global::ProtoBuf.ProtoEnum(Name=@"TutorialDribble")]
    TutorialDribble = 2,

    [global::ProtoBuf.ProtoEnum(Name=@"TutorialPassBase")]
    TutorialPassBase = 3
  }

  /// <summary>
  /// Role chosen before a match. The client builds it from the page number 1 to 3 of the role
  /// screen, so those three values must exist.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"SelectRole")]
  public enum SelectRole
  {
    [global::ProtoBuf.ProtoEnum(Name=@"JOB_DEFAULT")]
    JOB_DEFAULT = 0,

    [global::ProtoBuf.ProtoEnum(Name=@"JOB_FORWARD")]
    JOB_FORWARD = 1,

    [global::ProtoBuf.ProtoEnum(Name=@"JOB_MIDFIELDER")]
    JOB_MIDFIELDER = 2,

    [global::ProtoBuf.ProtoEnum(Name=@"JOB_DEFENDER")]
    JOB_DEFENDER = 3
  }

  /// <summary>
  /// Kind of a match event pushed in m_triggering_event_toc.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"TriggerEventId")]
  public enum TriggerEventId
  {
    [global::ProtoBuf.ProtoEnum(Name=@"Dribble")]
    Dribble = 1,

    [global::ProtoBuf.ProtoEnum(Name=@"Pass")]
    Pass = 2,

    [global::ProtoBuf.ProtoEnum(Name=@"Shoot")]
    Shoot = 3,

    [global::ProtoBuf.ProtoEnum(Name=@"SlidingTackle")]
    SlidingTackle = 4,

    [global::ProtoBuf.ProtoEnum(Name=@"Dash")]
    Dash = 5,

    [global::ProtoBuf.ProtoEnum(Name=@"SkillDribble")]
    SkillDribble = 6,

    [global::ProtoBuf.ProtoEnum(Name=@"ShortOfEnergy")]
    ShortOfEnergy = 7,

    [global::ProtoBuf.ProtoEnum(Name=@"ShootStart")]
    ShootStart = 8,

    [global::ProtoBuf.ProtoEnum(Name=@"ShowThroughPassPoint")]
    ShowThroughPassPoint = 9,

    [global::ProtoBuf.ProtoEnum(Name=@"ShowLongPassPoint")]
    ShowLongPassPoint = 10,

    [global::ProtoBuf.ProtoEnum(Name=@"SprintStart")]
    SprintStart = 11,

    [global::ProtoBuf.ProtoEnum(Name=@"KeepBalance")]
    KeepBalance = 12,

    [global::ProtoBuf.ProtoEnum(Name=@"CurvedShoot")]
    CurvedShoot = 13,

    [global::ProtoBuf.ProtoEnum(Name=@"InSprintMode")]
    InSprintMode = 14
  }

  /// <summary>
  /// Motion of a player in p_movement_event. Action means the player plays an animation event
  /// rather than one of the locomotion cycles.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"MotionType")]
  public enum MotionType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"Action")]
    Action = 0,

    [global::ProtoBuf.ProtoEnum(Name=@"LinearMove")]
    LinearMove = 1,

    [global::ProtoBuf.ProtoEnum(Name=@"LockMove")]
    LockMove = 2,

    [global::ProtoBuf.ProtoEnum(Name=@"GKHoldingBallMove")]
    GKHoldingBallMove = 3
  }

  /// <summary>
  /// Touch gesture of m_user_gestureinput_tos: a tap on the pitch or a swipe.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"GestureType")]
  public enum GestureType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"Click")]
    Click = 0,

    [global::ProtoBuf.ProtoEnum(Name=@"Slide")]
    Slide = 1
  }

  /// <summary>
  /// Input mode of m_set_match_mode_tos: Normal with the on-screen buttons, Casual with touch
  /// gestures only.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"MatchInputMode")]
  public enum MatchInputMode
  {
    [global::ProtoBuf.ProtoEnum(Name=@"Normal")]
    Normal = 0,

    [global::ProtoBuf.ProtoEnum(Name=@"Casual")]
    Casual = 1
  }

  /// <summary>
  /// State of the key in m_userinput_tos. UP is also what a plain direction sample carries.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"KeyState")]
  public enum KeyState
  {
    [global::ProtoBuf.ProtoEnum(Name=@"UP")]
    UP = 0,

    [global::ProtoBuf.ProtoEnum(Name=@"DOWN")]
    DOWN = 1
  }

  /// <summary>
  /// Message ids. ViewRoleList and ViewRoleStatistic are also the HTTP command numbers of the role
  /// list and role statistics; the tutorial ids are pushed by the game server.
  /// </summary>
  public enum MsgType
  {
    ViewRoleList = 14,
    ViewRoleStatistic = 15,
    TutorialComplete = 19,
    TutorialReset = 20
  }
}
