/*
 * Voice-room reply carrying an Address string and a RoomId. Both fields are required, so both are
 * written even when RoomId is 0 or Address is empty.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"RetVoiceInfo")]
  public class RetVoiceInfo : IExtensible
  {
  	private string _Address;
    [ProtoMember(1, IsRequired = true, Name=@"Address", DataFormat = DataFormat.Default)]
	  public string Address
    {
      get { return _Address; }
      set { _Address = value; }
    }
      
  	/// <summary>
  	/// The 64-bit unsigned id is encoded as a plain varint.
  	/// </summary>
  	private ulong _RoomId;
  	[ProtoMember(2, IsRequired = true, Name=@"RoomId", DataFormat = DataFormat.TwosComplement)]
  	public ulong RoomId
    {
      get { return _RoomId; }
      set { _RoomId = value; }
    }
      
  	private IExtension extensionObject;
  	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
