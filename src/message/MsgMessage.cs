/*
 * Defines the protobuf-net contracts that carry shot charging, charge progress, gesture input,
 * player info and movement events between client and game server. Each class only holds data: the
 * serializer reads the ProtoMember numbers and formats on the properties, then writes from or
 * fills the private backing fields, and no game logic runs here. An optional member equal to its
 * DefaultValue is left off the wire, and on read it keeps its field initializer. Sender and
 * receiver must therefore agree on field numbers, formats and defaults. Nested contracts such as
 * p_user_avatar travel inside p_user_info as sub-messages, and unknown fields survive a read-write
 * round trip through each class's extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_userinput_charging_toc")]
  public class m_userinput_charging_toc : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Backing fields start at 0f, which matches each property's DefaultValue, so a field absent on
    /// the wire reads back as 0f.
    /// </summary>
    private float _value_1;
    private float _value_2;
    private float _max_charging_time;
    /// <summary>
    /// Stores fields whose numbers this contract does not declare. GetExtensionObject creates it on
    /// demand, and it is written back out on serialize, so extra fields from the peer are kept on a
    /// round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    
    
    /// <summary>
    /// FixedSize writes the float as 4 raw bytes after the tag. Because the DefaultValue is 0f, a
    /// value of exactly 0f is not written at all, and the receiver cannot tell it from a missing
    /// field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"value_1", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float value_1
    {
      get { return this._value_1; }
      set { this._value_1 = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value_2", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float value_2
    {
      get { return this._value_2; }
      set { this._value_2 = value; }
    }

    /// <summary>
    /// The number 3 is what identifies this field on the wire. Renumbering it breaks compatibility
    /// with the peer, while renaming the C# property does not.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"max_charging_time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float max_charging_time
    {
      get { return this._max_charging_time; }
      set { this._max_charging_time = value; }
    }


    #region Implementation of IExtensible
    /// <summary>
    /// This is an explicit interface implementation, so it is reachable only through IExtensible.
    /// With false it returns whatever store exists, or null if none has been created; with true it
    /// allocates one into extensionObject.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_userinput_charging_sync_toc")]
  public class m_userinput_charging_sync_toc : global::ProtoBuf.IExtensible
  {
    private float _value;
    private int _area;
    /// <summary>
    /// Starts false, matching its DefaultValue, so a message without field 3 reads as not finished.
    /// </summary>
    private bool _is_finished;
    private global::ProtoBuf.IExtension extensionObject;
    
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float value
    {
      get { return this._value; }
      set { this._value = value; }
    }

    /// <summary>
    /// TwosComplement encodes the int as a varint. An area of 3 takes one byte after the tag, but
    /// any negative area costs ten bytes because it is sign-extended to 64 bits.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"area", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int area
    {
      get { return this._area; }
      set { this._area = value; }
    }

    /// <summary>
    /// Default format writes a bool as a 0 or 1 varint. False equals the DefaultValue, so only true
    /// is ever sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_finished", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_finished
    {
      get { return this._is_finished; }
      set { this._is_finished = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_userinput_charging_finished_tos")]
  public class m_userinput_charging_finished_tos : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Uses the same field numbers and formats for value and area as the sync message, so the two
    /// pairs are encoded identically.
    /// </summary>
    private float _value;
    private int _area;
    private global::ProtoBuf.IExtension extensionObject;
    
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float value
    {
      get { return this._value; }
      set { this._value = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"area", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int area
    {
      get { return this._area; }
      set { this._area = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_user_gestureinput_tos")]
  public class m_user_gestureinput_tos : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This initializer must stay equal to the DefaultValue below. A Click is omitted on write, and
    /// the reader restores it only through this initializer; if the two differed, a sent Click
    /// would arrive as the initializer's value.
    /// </summary>
    private GestureType _gesture_type = GestureType.Click;
    /// <summary>
    /// Stays null until it is set or read. A null direction is skipped on write and remains null
    /// after a read without field 2, so callers must check it before use.
    /// </summary>
    private p_vector3 _direction;
    private int _power;
    private int _time;
    private int _common_value;
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gesture_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(GestureType.Click)]
    public GestureType gesture_type
    {
      get { return this._gesture_type; }
      set { this._gesture_type = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"direction", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public p_vector3 direction
    {
      get { return this._direction; }
      set { this._direction = value; }
    }

    /// <summary>
    /// Power, time and common_value are plain varints: zero is omitted, and a negative value takes
    /// ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int power
    {
      get { return this._power; }
      set { this._power = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int time
    {
      get { return this._time; }
      set { this._time = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"common_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int common_value
    {
      get { return this._common_value; }
      set { this._common_value = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_user_avatar")]
  public class p_user_avatar : global::ProtoBuf.IExtensible
  {
    private int _height;
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// Sent inside p_user_info as field 9. A height of 0 is omitted, so such an avatar goes out as
    /// an empty sub-message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"height", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int height
    {
      get { return this._height; }
      set { this._height = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_user_info")]
  public class p_user_info : global::ProtoBuf.IExtensible
  {
    private ulong _id;
    private string _name;
    private int _player_id;
    private p_vector2_int _player_pos;
    private bool _is_npc;
    private int _goals;
    private int _energy_max;
    private ulong _role_id;
    private p_user_avatar _avatar;
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// IsRequired makes the serializer write id even when it is 0. As a ulong under TwosComplement
    /// it is an unsigned varint: one byte for values up to 127, up to ten bytes for the largest
    /// values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong id
    {
      get { return this._id; }
      set { this._id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return this._name; }
      set { this._name = value; }
    }

    /// <summary>
    /// Required like id, so a player_id of 0 is still written as the tag plus one zero byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int player_id
    {
      get { return this._player_id; }
      set { this._player_id = value; }
    }

    /// <summary>
    /// A nested message, written length-delimited only when it is not null. If it is absent on the
    /// wire, player_pos reads back as null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"player_pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public p_vector2_int player_pos
    {
      get { return this._player_pos; }
      set { this._player_pos = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"is_npc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_npc
    {
      get { return this._is_npc; }
      set { this._is_npc = value; }
    }

    /// <summary>
    /// Optional, so zero goals are omitted and read back as 0 from the field initializer.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"goals", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goals
    {
      get { return this._goals; }
      set { this._goals = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"energy_max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int energy_max
    {
      get { return this._energy_max; }
      set { this._energy_max = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong role_id
    {
      get { return this._role_id; }
      set { this._role_id = value; }
    }

    /// <summary>
    /// An embedded p_user_avatar, encoded with its own default rules. When it is null, field 9 is
    /// not written and avatar stays null on read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public p_user_avatar avatar
    {
      get { return this._avatar; }
      set { this._avatar = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_movement_event")]
  public class p_movement_event : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The five required ints below use ZigZag, which maps signed values to small varints: 0
    /// becomes 0, -1 becomes 1, 1 becomes 2, and -3 becomes 5. A small negative coordinate
    /// therefore costs one byte, where TwosComplement would cost ten.
    /// </summary>
    private int _angle;
    private int _pos_x;
    private int _pox_z;
    private int _vel_x;
    private int _vel_z;
    /// <summary>
    /// Like the gesture type, this initializer must match DefaultValue(MotionType.Action). An
    /// omitted Action is rebuilt from it on read.
    /// </summary>
    private MotionType _motion_type = MotionType.Action;
    private int _energy;
    private int _upper_motion_type;
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// Required, so an angle of 0 is still written as the tag plus one zero byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"angle", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int angle
    {
      get { return this._angle; }
      set { this._angle = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos_x", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int pos_x
    {
      get { return this._pos_x; }
      set { this._pos_x = value; }
    }

    /// <summary>
    /// Keep this name and its Name string as they stand. Field 3 is matched by number on the wire,
    /// but the Name appears wherever the contract's schema is exported.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pox_z", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int pox_z
    {
      get { return this._pox_z; }
      set { this._pox_z = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"vel_x", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int vel_x
    {
      get { return this._vel_x; }
      set { this._vel_x = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"vel_z", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int vel_z
    {
      get { return this._vel_z; }
      set { this._vel_z = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"motion_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(MotionType.Action)]
    public MotionType motion_type
    {
      get { return this._motion_type; }
      set { this._motion_type = value; }
    }

    /// <summary>
    /// Unlike the required fields above, energy is optional and TwosComplement: 0 is omitted, and a
    /// negative value is sign-extended to ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int energy
    {
      get { return this._energy; }
      set { this._energy = value; }
    }

    /// <summary>
    /// A plain int, not MotionType. It follows the same varint and default rules as energy, so 0 is
    /// never sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"upper_motion_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int upper_motion_type
    {
      get { return this._upper_motion_type; }
      set { this._upper_motion_type = value; }
    }

    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }
}
