/*
 * Gateway login request (id 402): the player's nickname and the key the HTTP login returned. Both
 * fields are required, so both are written even when empty.
 */
using System;
using ProtoBuf;

namespace message
{
  [Serializable, ProtoContract(Name=@"ReqGWLoginTos")]
  public class ReqGWLoginTos : IExtensible
  {
    private string _Name;
    [ProtoMember(1, IsRequired = true, Name=@"Name", DataFormat = DataFormat.Default)]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    private string _Key;
    [ProtoMember(2, IsRequired = true, Name=@"Key", DataFormat = DataFormat.Default)]
    public string Key
    {
      get { return _Key; }
      set { _Key = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
