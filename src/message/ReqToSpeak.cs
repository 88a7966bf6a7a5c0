/*
 * Speaking request with no fields of its own. Its body holds only extension data, if any is
 * present.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"ReqToSpeak")]
  public class ReqToSpeak : IExtensible
  {
      
  	private IExtension extensionObject;
  	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
