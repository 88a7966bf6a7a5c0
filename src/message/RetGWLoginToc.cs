/*
 * Gateway login reply (id 402). RetCode 0 means the login succeeded; it is required, so the 0 is
 * written too.
 */
using System;
using ProtoBuf;

namespace message
{
  [Serializable, ProtoContract(Name=@"RetGWLoginToc")]
  public class RetGWLoginToc : IExtensible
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
