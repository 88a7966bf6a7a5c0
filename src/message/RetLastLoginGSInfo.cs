/*
 * Reply of the HTTP query for the last game-server login (id 26). flag 0 means a fresh login, 1
 * that a match is still running and must be joined again; job is the role (1 to 3) of that match.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
  [Serializable, ProtoContract(Name=@"RetLastLoginGSInfo")]
  public class RetLastLoginGSInfo : IExtensible
  {
    private int _flag;
    [ProtoMember(1, IsRequired = true, Name=@"flag", DataFormat = DataFormat.TwosComplement)]
    public int flag
    {
      get { return _flag; }
      set { _flag = value; }
    }

    private int _job;
    [ProtoMember(2, IsRequired = false, Name=@"job", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int job
    {
      get { return _job; }
      set { _job = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
