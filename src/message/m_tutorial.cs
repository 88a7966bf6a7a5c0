/*
 * Tutorial messages the game server pushes: a lesson step completed (with the experience it
 * rewards) and a lesson restarted. tutorial_id holds a GameModeDetail value: 2 dribbling, 3
 * passing.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_tutorial_complete_toc")]
  public class m_tutorial_complete_toc : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// tutorial_id is declared as int rather than GameModeDetail, so any number received parses
    /// without an enum member. Cast it before comparing it with the enum.
    /// </summary>
    private int _tutorial_id;
    private int _step;
    private int _reward_exp;
    /// <summary>
    /// Keeps undeclared fields read from the wire, so they are written again if this instance is
    /// reserialized.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"tutorial_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tutorial_id
    {
      get { return this._tutorial_id; }
      set { this._tutorial_id = value; }
    }

    /// <summary>
    /// step and reward_exp are optional with default 0. A value of 0 is left out, and a message
    /// lacking them reads both as 0. Lesson 3 completed at step 0 with no reward is just two bytes:
    /// tag 8 and value 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int step
    {
      get { return this._step; }
      set { this._step = value; }
    }

    /// <summary>
    /// Because an absent reward reads as 0, a handler cannot distinguish "no reward sent" from a
    /// reward of 0 experience.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reward_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reward_exp
    {
      get { return this._reward_exp; }
      set { this._reward_exp = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_tutorial_reset_toc")]
  public class m_tutorial_reset_toc : global::ProtoBuf.IExtensible
  {
    private int _tutorial_id;
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// This is the reset notice's only field. Being required, it is written even when 0, so any id
    /// from 0 to 127 gives a two-byte message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"tutorial_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tutorial_id
    {
      get { return this._tutorial_id; }
      set { this._tutorial_id = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }
}
