/*
 * Declares the protobuf-net message contracts for logging into a match, reporting players joining
 * and leaving, pausing, handing control to AI, ping exchange, cutscenes, triggered events and
 * end-of-match statistics. Every class follows one pattern: a private backing field per wire
 * field, a property whose ProtoMember tag fixes its number on the wire, and an extension slot that
 * keeps unknown fields. Deserialization builds an instance through the parameterless constructor,
 * so field initializers supply the value of any optional field that is absent from the wire. Some
 * messages nest others (m_match_end_toc holds m_player_statistic and m_team_statistic), so tags
 * and data formats on both sides must stay in step.
 */
namespace message
{
  /// <summary>
  /// Login request with a required name and game mode; the other scalar fields are optional and are
  /// left off the wire while they equal their DefaultValue.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_login_tos")]
  public class m_login_tos : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net creates instances through this constructor when deserializing, so the field
    /// initializers below run before any wire value is applied.
    /// </summary>
    public m_login_tos() {}
    
    private string _name;
    private GameMode _game_mode;
    /// <summary>
    /// The initializer must equal the DefaultValue attribute on the property; protobuf-net skips
    /// writing that value, so the receiver only gets it back if its initializer matches.
    /// </summary>
    private GameModeDetail _game_mode_detail = GameModeDetail.Default;
    /// <summary>
    /// Kept equal to the property's DefaultValue("") for the same round-trip reason as the field
    /// above.
    /// </summary>
    private string _key = "";
    private uint _extra_info = default(uint);
    /// <summary>
    /// If this initializer and the DefaultValue attribute drift apart, a sender holding JOB_DEFAULT
    /// writes nothing and the receiver ends up with whatever its own initializer says.
    /// </summary>
    private SelectRole _select_role = SelectRole.JOB_DEFAULT;
    /// <summary>
    /// Readonly and created up front, so the list is never null; deserialization adds elements to
    /// this same instance rather than replacing it.
    /// </summary>
    private readonly System.Collections.Generic.List<int> _skill_list = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Created lazily by GetExtensionObject; stores fields with tags this class does not declare,
    /// so they survive being read and written again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Required: protobuf-net always writes this field, and deserializing a payload without tag 1
    /// fails instead of leaving the name null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// The enum is sent as its underlying integer using varint encoding; the field has no
    /// initializer because, being required, it must always be present on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"game_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public GameMode game_mode
    {
      get { return _game_mode; }
      set { _game_mode = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"game_mode_detail", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(GameModeDetail.Default)]
    public GameModeDetail game_mode_detail
    {
      get { return _game_mode_detail; }
      set { _game_mode_detail = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string key
    {
      get { return _key; }
      set { _key = value; }
    }
    /// <summary>
    /// An unsigned value sent as a plain varint, so small numbers take few bytes; 0 equals the
    /// DefaultValue and is left off the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"extra_info", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint extra_info
    {
      get { return _extra_info; }
      set { _extra_info = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"select_role", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(SelectRole.JOB_DEFAULT)]
    public SelectRole select_role
    {
      get { return _select_role; }
      set { _select_role = value; }
    }
    /// <summary>
    /// Repeated field with no IsPacked setting, so each element is written with its own tag 7; a
    /// negative int in TwosComplement costs ten bytes per element.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"skill_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> skill_list
    {
      get { return _skill_list; }
    }

    /// <summary>
    /// Delegates to protobuf-net, which allocates the extension store in extensionObject only when
    /// createIfMissing is true and otherwise may return null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Login reply: every scalar field is optional with a zero or null default, so a reply carrying
  /// only the defaults can arrive as an empty message.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_login_toc")]
  public class m_login_toc : global::ProtoBuf.IExtensible
  {
    public m_login_toc() {}
    
    private int _reason = default(int);
    private ulong _user_id = default(ulong);
    /// <summary>
    /// Readonly list that is never null; a reply with no tag 3 entries leaves it empty.
    /// </summary>
    private readonly System.Collections.Generic.List<p_user_info> _user_list = new System.Collections.Generic.List<p_user_info>();
    private int _count_down = default(int);
    private int _total_match_time = default(int);
    private p_vector3_int _ball_pos = null;
    private int _max_player_number = default(int);
    private int _sync_internal = default(int);
    private bool _hide_ai_icon = default(bool);
    private int _state = default(int);
    private int _cur_game_time = default(int);
    private ulong _role_id = default(ulong);

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Zero is the DefaultValue, so a sender setting reason to 0 writes nothing and the receiver
    /// still reads 0 from the initializer.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reason
    {
      get { return _reason; }
      set { _reason = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    /// <summary>
    /// Each p_user_info is written as a separate length-delimited entry under tag 3, in list order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"user_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<p_user_info> user_list
    {
      get { return _user_list; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"count_down", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int count_down
    {
      get { return _count_down; }
      set { _count_down = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"total_match_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_match_time
    {
      get { return _total_match_time; }
      set { _total_match_time = value; }
    }
    /// <summary>
    /// Null means absent: no tag 6 is written, and on receipt the property stays null unless the
    /// field is present, so readers must check for null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"ball_pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public p_vector3_int ball_pos
    {
      get { return _ball_pos; }
      set { _ball_pos = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"max_player_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int max_player_number
    {
      get { return _max_player_number; }
      set { _max_player_number = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"sync_internal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int sync_internal
    {
      get { return _sync_internal; }
      set { _sync_internal = value; }
    }
    /// <summary>
    /// Bool with Default format is a one-byte varint; false equals the default and is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"hide_ai_icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool hide_ai_icon
    {
      get { return _hide_ai_icon; }
      set { _hide_ai_icon = value; }
    }
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"cur_game_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cur_game_time
    {
      get { return _cur_game_time; }
      set { _cur_game_time = value; }
    }
    /// <summary>
    /// A ulong in varint form uses up to ten bytes for large values; 0 is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }

    /// <summary>
    /// Same lazy extension store as in the request class; unknown tags from a newer peer end up
    /// here.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries one required p_user_info; the class has the same shape as m_removeuser_toc but a
  /// different contract name.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_adduser_toc")]
  public class m_adduser_toc : global::ProtoBuf.IExtensible
  {
    public m_adduser_toc() {}
    
    private p_user_info _user_info;

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Required nested message: always serialized, and a payload without tag 1 fails to
    /// deserialize.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public p_user_info user_info
    {
      get { return _user_info; }
      set { _user_info = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Mirrors m_adduser_toc field for field; the two are told apart only by their contract names, so
  /// neither can be swapped for the other without changing type.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_removeuser_toc")]
  public class m_removeuser_toc : global::ProtoBuf.IExtensible
  {
    public m_removeuser_toc() {}
    
    private p_user_info _user_info;

    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public p_user_info user_info
    {
      get { return _user_info; }
      set { _user_info = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A single required bool; because the field is required, false is still written to the wire
  /// instead of being omitted.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_pause_game_tos")]
  public class m_pause_game_tos : global::ProtoBuf.IExtensible
  {
    public m_pause_game_tos() {}
    
    private bool _yes;

    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"yes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool yes
    {
      get { return _yes; }
      set { _yes = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Same single required bool layout as m_pause_game_tos under a different contract name.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_aimanaged_toc")]
  public class m_aimanaged_toc : global::ProtoBuf.IExtensible
  {
    public m_aimanaged_toc() {}
    
    private bool _yes;

    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"yes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool yes
    {
      get { return _yes; }
      set { _yes = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Ping request with one required int; the reply class below uses the same tag and format, so the
  /// value can be copied across unchanged.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_server_ping_tos")]
  public class m_server_ping_tos : global::ProtoBuf.IExtensible
  {
    public m_server_ping_tos() {}
    
    private int _server_ping;

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// TwosComplement encoding makes a negative ping cost ten bytes on the wire, while a value such
    /// as 30 fits in one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_ping", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int server_ping
    {
      get { return _server_ping; }
      set { _server_ping = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Ping reply with the same tag 1, name and encoding as m_server_ping_tos.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_server_ping_toc")]
  public class m_server_ping_toc : global::ProtoBuf.IExtensible
  {
    public m_server_ping_toc() {}
    
    private int _server_ping;

    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_ping", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int server_ping
    {
      get { return _server_ping; }
      set { _server_ping = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Holds one optional countdown; a countdown of 0 is not written, so the receiver cannot tell 0
  /// from a missing field.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_midfielder_toc")]
  public class m_midfielder_toc : global::ProtoBuf.IExtensible
  {
    public m_midfielder_toc() {}
    
    private int _count_down = default(int);

    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"count_down", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int count_down
    {
      get { return _count_down; }
      set { _count_down = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Per-player result record, sent as the elements of m_match_end_toc.statistic_list; every field
  /// is optional, so zero counts cost no bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_player_statistic")]
  public class m_player_statistic : global::ProtoBuf.IExtensible
  {
    public m_player_statistic() {}
    
    private int _player_id = default(int);
    /// <summary>
    /// A 64-bit identifier next to the 32-bit player_id; both are varints, and 0 is omitted for
    /// each.
    /// </summary>
    private ulong _unique_id = default(ulong);
    private bool _is_npc = default(bool);
    private int _goals = default(int);
    private int _assists = default(int);
    private int _intercept = default(int);
    private int _steals = default(int);
    private int _scores = default(int);

    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int player_id
    {
      get { return _player_id; }
      set { _player_id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unique_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong unique_id
    {
      get { return _unique_id; }
      set { _unique_id = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_npc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_npc
    {
      get { return _is_npc; }
      set { _is_npc = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"goals", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goals
    {
      get { return _goals; }
      set { _goals = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"assists", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int assists
    {
      get { return _assists; }
      set { _assists = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"intercept", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int intercept
    {
      get { return _intercept; }
      set { _intercept = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"steals", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int steals
    {
      get { return _steals; }
      set { _steals = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"scores", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int scores
    {
      get { return _scores; }
      set { _scores = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Team-wide totals, used for both the home_statistic and away_statistic fields of
  /// m_match_end_toc.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_team_statistic")]
  public class m_team_statistic : global::ProtoBuf.IExtensible
  {
    public m_team_statistic() {}
    
    private int _shoots = default(int);
    private int _pass_succ = default(int);
    private int _control_ball = default(int);

    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"shoots", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int shoots
    {
      get { return _shoots; }
      set { _shoots = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pass_succ", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pass_succ
    {
      get { return _pass_succ; }
      set { _pass_succ = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"control_ball", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int control_ball
    {
      get { return _control_ball; }
      set { _control_ball = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// End-of-match summary combining experience values, a player list and two optional team records.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_match_end_toc")]
  public class m_match_end_toc : global::ProtoBuf.IExtensible
  {
    public m_match_end_toc() {}
    
    /// <summary>
    /// A long, unlike the int level and reward_exp, so large experience totals use a 64-bit varint.
    /// </summary>
    private long _cur_exp = default(long);
    private readonly System.Collections.Generic.List<m_player_statistic> _statistic_list = new System.Collections.Generic.List<m_player_statistic>();
    private m_team_statistic _home_statistic = null;
    private m_team_statistic _away_statistic = null;
    private int _level = default(int);
    private int _reward_exp = default(int);
    private int _mvp_id = default(int);

    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cur_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long cur_exp
    {
      get { return _cur_exp; }
      set { _cur_exp = value; }
    }
    /// <summary>
    /// Repeated nested messages under tag 2; the readonly list is never null and stays empty when
    /// no player records arrive.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"statistic_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<m_player_statistic> statistic_list
    {
      get { return _statistic_list; }
    }

    /// <summary>
    /// Null when the sender omits tag 3; readers must check for null before using the team totals.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"home_statistic", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public m_team_statistic home_statistic
    {
      get { return _home_statistic; }
      set { _home_statistic = value; }
    }
    /// <summary>
    /// Same null-when-absent rule as home_statistic, under tag 4.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"away_statistic", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public m_team_statistic away_statistic
    {
      get { return _away_statistic; }
      set { _away_statistic = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"reward_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reward_exp
    {
      get { return _reward_exp; }
      set { _reward_exp = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"mvp_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mvp_id
    {
      get { return _mvp_id; }
      set { _mvp_id = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Cutscene notice with four required ints and one optional ZigZag int; a payload missing any of
  /// tags 1 to 4 fails to deserialize.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_cutscenes_toc")]
  public class m_cutscenes_toc : global::ProtoBuf.IExtensible
  {
    public m_cutscenes_toc() {}
    
    /// <summary>
    /// No initializers: the four required fields are always filled from the wire.
    /// </summary>
    private int _time_out;
    private int _type;
    private int _teamid;
    private int _playerid;
    private int _another_playerid = default(int);

    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"time_out", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int time_out
    {
      get { return _time_out; }
      set { _time_out = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int teamid
    {
      get { return _teamid; }
      set { _teamid = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int playerid
    {
      get { return _playerid; }
      set { _playerid = value; }
    }
    /// <summary>
    /// ZigZag maps signed values to small unsigned ones, so -1 is sent as 1 in one byte instead of
    /// ten; the peer must decode with ZigZag too, or a sent 1 (encoded as 2) is read as 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"another_playerid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int another_playerid
    {
      get { return _another_playerid; }
      set { _another_playerid = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Sent with the cutscene type just handled; the required type field is always written, even when
  /// it is 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_finish_cutscenes_tos")]
  public class m_finish_cutscenes_tos : global::ProtoBuf.IExtensible
  {
    public m_finish_cutscenes_tos() {}
    
    private int _type;

    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Reply with two optional ints; 0 in either field is not written and is read back as 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_finish_cutscenes_toc")]
  public class m_finish_cutscenes_toc : global::ProtoBuf.IExtensible
  {
    public m_finish_cutscenes_toc() {}
    
    /// <summary>
    /// No initializer, but the implicit 0 matches DefaultValue(default(int)) on the property, so
    /// round-trips stay consistent.
    /// </summary>
    private int _reason;
    private int _type;

    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reason
    {
      get { return _reason; }
      set { _reason = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Event notice: the optional start_id and end_id default to 0, while event_id is required.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_triggering_event_toc")]
  public class m_triggering_event_toc : global::ProtoBuf.IExtensible
  {
    public m_triggering_event_toc() {}
    
    private int _start_id = default(int);
    private int _end_id = default(int);
    /// <summary>
    /// Order of declaration does not matter on the wire; only the ProtoMember tags do, so event_id
    /// keeps tag 3 even though it is declared last.
    /// </summary>
    private TriggerEventId _event_id;

    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"start_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int start_id
    {
      get { return _start_id; }
      set { _start_id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"end_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int end_id
    {
      get { return _end_id; }
      set { _end_id = value; }
    }
    /// <summary>
    /// Required enum sent as its underlying integer; always written, and its absence makes
    /// deserialization fail.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"event_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TriggerEventId event_id
    {
      get { return _event_id; }
      set { _event_id = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
