/*
 * Carries one account's tutorial progress as a protobuf-net message. account is marked required,
 * so it is always written. tutorial_id is optional and is dropped when it is 0.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"m_tutorial_data")]
  public class m_tutorial_data : IExtensible
  {
	  /// <summary>
	  /// Unlike the optional strings in the other messages, this field has no initializer. It stays
	  /// null until it is assigned.
	  /// </summary>
	  private string _account;
	  [ProtoMember(1, IsRequired = true, Name=@"account", DataFormat = DataFormat.Default)]
	  public string account
	  {
		  get { return _account; }
		  set { _account = value; }
	  }
	  private int _tutorial_id;
	  [ProtoMember(2, IsRequired = false, Name=@"tutorial_id", DataFormat = DataFormat.TwosComplement)]
	  [global::System.ComponentModel.DefaultValue(default(int))]
	  public int tutorial_id
	  {
		  get { return _tutorial_id; }
		  set { _tutorial_id = value; }
	  }
	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
