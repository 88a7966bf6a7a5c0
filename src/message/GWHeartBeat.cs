/*
 * Gateway heartbeat (id 403) with no fields of its own. The client sends it with a null body, and
 * the gateway's answer is only a sign of life.
 */
using System;
using ProtoBuf;

namespace message
{
  [Serializable, ProtoContract(Name=@"GWHeartBeat")]
  public class GWHeartBeat : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
