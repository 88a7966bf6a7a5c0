/*
 * Declares protobuf-net contracts for a stored role record and a list of such records. m_role_data
 * carries a required account and role_id, optional level and experience values, and three optional
 * nested statistic records that are null when absent. m_role_data_list wraps many m_role_data
 * entries under one repeated tag, so a batch of roles can be sent as one message.
 */
namespace message
{
  /// <summary>
  /// Role record: account and role_id are required and always on the wire; the other fields are
  /// left out when they equal their defaults.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_role_data")]
  public class m_role_data : global::ProtoBuf.IExtensible
  {
    public m_role_data() {}
    
    private string _account;
    /// <summary>
    /// No initializer because role_id is required; each valid payload carries it.
    /// </summary>
    private ulong _role_id;
    private int _pos = default(int);
    private uint _level = default(uint);
    /// <summary>
    /// An unsigned 64-bit value in varint form; 0 matches the DefaultValue and is omitted.
    /// </summary>
    private ulong _exp = default(ulong);
    /// <summary>
    /// The three record fields are null until a message carrying them is read; the names are used
    /// as they stand on the wire, so renaming the Name values changes the contract.
    /// </summary>
    private m_match_statistic_data _totay_recode = null;
    private m_week_statistic_list _week_recode = null;
    private m_match_statistic_data _career_recode = null;

    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string account
    {
      get { return _account; }
      set { _account = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint level
    {
      get { return _level; }
      set { _level = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    /// <summary>
    /// Null means tag 6 was absent; callers must check before reading the nested statistics.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"totay_recode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public m_match_statistic_data totay_recode
    {
      get { return _totay_recode; }
      set { _totay_recode = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"week_recode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public m_week_statistic_list week_recode
    {
      get { return _week_recode; }
      set { _week_recode = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"career_recode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public m_match_statistic_data career_recode
    {
      get { return _career_recode; }
      set { _career_recode = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Wrapper holding any number of m_role_data entries; an empty list serializes to an empty
  /// message.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"m_role_data_list")]
  public class m_role_data_list : global::ProtoBuf.IExtensible
  {
    public m_role_data_list() {}
    
    /// <summary>
    /// Readonly and never null; deserialization adds each tag 1 entry to this same list in wire
    /// order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<m_role_data> _role_list = new global::System.Collections.Generic.List<m_role_data>();
    [global::ProtoBuf.ProtoMember(1, Name=@"role_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<m_role_data> role_list
    {
      get { return _role_list; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
