/*
 * Reply of the HTTP login (id 1): the account and password the client keeps for the next login,
 * the key for the gateway and the game server, the tutorial progress and whether the account was
 * just created. guideId is -1 once the tutorial is finished; as a TwosComplement varint a negative
 * value takes ten bytes.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
  [Serializable, ProtoContract(Name=@"RetLoginMsg")]
  public class RetLoginMsg : IExtensible
  {
    private string _Account;
    [ProtoMember(1, IsRequired = true, Name=@"Account", DataFormat = DataFormat.Default)]
    public string Account
    {
      get { return _Account; }
      set { _Account = value; }
    }

    private string _Password;
    [ProtoMember(2, IsRequired = true, Name=@"Password", DataFormat = DataFormat.Default)]
    public string Password
    {
      get { return _Password; }
      set { _Password = value; }
    }

    private string _Key;
    [ProtoMember(3, IsRequired = true, Name=@"Key", DataFormat = DataFormat.Default)]
    public string Key
    {
      get { return _Key; }
      set { _Key = value; }
    }

    private int _guideId;
    [ProtoMember(4, IsRequired = false, Name=@"guideId", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int guideId
    {
      get { return _guideId; }
      set { _guideId = value; }
    }

    private bool _IsNewbie;
    [ProtoMember(5, IsRequired = false, Name=@"IsNewbie", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
    public bool IsNewbie
    {
      get { return _IsNewbie; }
      set { _IsNewbie = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
