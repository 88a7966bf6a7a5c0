/*
 * What the game server pushes each sync tick: m_entity_synchronization_event_toc (id 5) holds one
 * p_movement_event per player, in player-id order, and the ball's p_ball_movement_event;
 * m_entity_anim_event_toc (id 13) holds the animations players start. timestamp is the match time
 * in milliseconds at which the events apply.
 */
namespace message
{
  /// <summary>
  /// Plain protobuf-net contracts with no logic of their own. The sync message nests one
  /// p_ball_movement_event and a list of p_movement_event, and the animation message holds a list
  /// of p_animation_event. Each class keeps an extension object, so fields it does not declare
  /// survive decoding. Members marked IsRequired are written even at their default value, such as a
  /// timestamp or an id of 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_entity_synchronization_event_toc")]
  public class m_entity_synchronization_event_toc : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Match time in milliseconds as a signed 32-bit varint. It tops out at 2147483647 ms, a little
    /// under 25 days, and a negative value takes ten bytes on the wire.
    /// </summary>
    private int _timestamp;
    /// <summary>
    /// Repeated field 2 has only a getter, so protobuf-net adds decoded entries into this existing
    /// list. An empty list writes nothing at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<p_movement_event> _movement_event_list = new global::System.Collections.Generic.List<p_movement_event>();
    /// <summary>
    /// Required message field 3. It stays null until decoding or the caller sets it.
    /// </summary>
    private p_ball_movement_event _ball_movement_event;
    /// <summary>
    /// Holds any fields of a received message that this contract has no member for.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int timestamp
    {
      get { return this._timestamp; }
      set { this._timestamp = value; }
    }

    [global::ProtoBuf.ProtoMember(2, Name=@"movement_event_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<p_movement_event> movement_event_list
    {
      get { return this._movement_event_list; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ball_movement_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public p_ball_movement_event ball_movement_event
    {
      get { return this._ball_movement_event; }
      set { this._ball_movement_event = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_ball_movement_event")]
  public class p_ball_movement_event : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Ball position and velocity, both required, in the integer vector type p_vector3_int.
    /// </summary>
    private p_vector3_int _pos;
    private p_vector3_int _vel;
    /// <summary>
    /// Same role as in the sync message: it keeps undeclared fields of a decoded ball event.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public p_vector3_int pos
    {
      get { return this._pos; }
      set { this._pos = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"vel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public p_vector3_int vel
    {
      get { return this._vel; }
      set { this._vel = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_entity_anim_event_toc")]
  public class m_entity_anim_event_toc : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Encoded the same way as the sync message's timestamp.
    /// </summary>
    private int _timestamp;
    /// <summary>
    /// Read-only like movement_event_list: decoding appends entries, and a tick with no animations
    /// leaves this field out.
    /// </summary>
    private readonly global::System.Collections.Generic.List<p_animation_event> _anim_event_list = new global::System.Collections.Generic.List<p_animation_event>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int timestamp
    {
      get { return this._timestamp; }
      set { this._timestamp = value; }
    }

    [global::ProtoBuf.ProtoMember(2, Name=@"anim_event_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<p_animation_event> anim_event_list
    {
      get { return this._anim_event_list; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_animation_event")]
  public class p_animation_event : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Both ids are required signed varints, so a player id or animation id of 0 is still written.
    /// </summary>
    private int _player_id;
    private int _anim_id;
    /// <summary>
    /// Keeps undeclared fields of a decoded animation event.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int player_id
    {
      get { return this._player_id; }
      set { this._player_id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"anim_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int anim_id
    {
      get { return this._anim_id; }
      set { this._anim_id = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }
}
