/*
 * Error reply of the HTTP server (id 101), sent in place of the answer the request asked for.
 */
using System;
using ProtoBuf;

namespace message
{
  [Serializable, ProtoContract(Name=@"RetErrorMsg")]
  public class RetErrorMsg : IExtensible
  {
    private uint _RetCode;
    [ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = DataFormat.TwosComplement)]
    public uint RetCode
    {
      get { return _RetCode; }
      set { _RetCode = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
