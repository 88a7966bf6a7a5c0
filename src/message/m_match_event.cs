/*
 * Smaller match messages: the evaluation of a player's action (id 12), a system broadcast text
 * (id 301), the kick-out notice (id 17, no fields), the input-mode switch the client sends (id 23)
 * and the joystick and button input it sends (id 4). In m_userinput_tos, key 0 with key_state UP
 * is a plain direction sample; keys 2 to 5 are the action buttons.
 */
namespace message
{
  /// <summary>
  /// Both fields are required, so protobuf-net writes them on every serialize, even when a value is
  /// 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_evaluation_event_toc")]
  public class m_evaluation_event_toc : global::ProtoBuf.IExtensible
  {
    private int _player_id;
    private int _event_result;
    /// <summary>
    /// Holds fields the contract does not declare. protobuf-net fills it while reading and writes
    /// it back on the next serialize, so fields from a newer peer survive a read-then-write round
    /// trip. It stays null until something asks for it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int player_id
    {
      get { return this._player_id; }
      set { this._player_id = value; }
    }

    /// <summary>
    /// TwosComplement makes any negative value a ten-byte varint. An event_result of -1 costs a tag
    /// byte plus ten bytes, while 0 to 127 cost one byte after the tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"event_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int event_result
    {
      get { return this._event_result; }
      set { this._event_result = value; }
    }


    #region Implementation of IExtensible
    /// <summary>
    /// This is an explicit interface member, so it is hidden from the public surface. With
    /// createIfMissing false it returns null while nothing was stored; with true it creates the
    /// store in extensionObject first.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_system_broadcast_toc")]
  public class m_system_broadcast_toc : global::ProtoBuf.IExtensible
  {
    private string _content;
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// A required string is sent as length-prefixed UTF-8, so even an empty content costs two
    /// bytes: the tag and a zero length.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string content
    {
      get { return this._content; }
      set { this._content = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// With no members, an instance serializes to zero bytes unless extension data was kept. The body
  /// therefore carries nothing beyond the message type itself.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_kicked_out_toc")]
  public class m_kicked_out_toc : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_set_match_mode_tos")]
  public class m_set_match_mode_tos : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A new instance holds Normal, the 0 member, until curr_mode is assigned.
    /// </summary>
    private MatchInputMode _curr_mode;
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Because the field is required, Normal is still written, as the number 0 in one varint byte
    /// after the tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"curr_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public MatchInputMode curr_mode
    {
      get { return this._curr_mode; }
      set { this._curr_mode = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_userinput_tos")]
  public class m_userinput_tos : global::ProtoBuf.IExtensible
  {
    private p_vector2 _direction;
    private int _key;
    /// <summary>
    /// This initializer matches the DefaultValue below. A message read without field 3 therefore
    /// reports UP, and an UP value is left out when writing.
    /// </summary>
    private KeyState _key_state = KeyState.UP;
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// The nested message is written length-prefixed: a p_vector2's 10 bytes plus a tag and a
    /// length byte make 12. A plain direction sample is exactly these 12 bytes, because key 0 and
    /// UP equal their defaults and are omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"direction", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public p_vector2 direction
    {
      get { return this._direction; }
      set { this._direction = value; }
    }

    /// <summary>
    /// This field is optional with default 0. Key 0 is never written, and an absent key reads as 0,
    /// so a reader cannot tell a missing key from an explicit 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int key
    {
      get { return this._key; }
      set { this._key = value; }
    }

    /// <summary>
    /// Only DOWN is written. Pressing key 3 gives 12 + 2 + 2 = 16 bytes, and releasing it gives 14,
    /// since UP is left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"key_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(KeyState.UP)]
    public KeyState key_state
    {
      get { return this._key_state; }
      set { this._key_state = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }
}
