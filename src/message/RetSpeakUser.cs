/*
 * Describes one user in the speaking flow as a protobuf-net message with five optional fields. Id
 * is a 64-bit identifier and player_id is a separate 32-bit field, so the two are encoded and read
 * independently. NeedTm and TotalTm are unsigned varints. Every field carries a DefaultValue that
 * equals its starting value, so zeros and an empty Name are skipped when the message is
 * serialized. A reader therefore sees 0 or an empty string for any field that was not sent.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
  [Serializable, ProtoContract(Name=@"RetSpeakUser")]
  public class RetSpeakUser : IExtensible
  {
      
  	private ulong _Id;
  	/// <summary>
  	/// The fully qualified attribute names mean the same as the short forms used for player_id
  	/// below.
  	/// </summary>
  	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]		
		public ulong Id
	  {
			get { return _Id; }
			set { _Id = value; }
	  }
	  
  	/// <summary>
  	/// Initialised to string.Empty so the value matches DefaultValue("") and is omitted until it is
  	/// set.
  	/// </summary>
  	private string _Name = string.Empty;
  	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
	  
  	private uint _NeedTm;
  	[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"NeedTm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint NeedTm
	  {
			get { return _NeedTm; }
			set { _NeedTm = value; }
	  }
	  
  	private uint _TotalTm;
  	[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"TotalTm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint TotalTm
	  {
			get { return _TotalTm; }
			set { _TotalTm = value; }
	  }
	  
    /// <summary>
    /// Field number 5 must stay unique within this contract, because protobuf-net maps values by
    /// number.
    /// </summary>
    private uint _player_id;
    [ProtoMember(5, IsRequired = false, Name=@"player_id", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
    public uint player_id
    {
        get { return _player_id; }
        set { _player_id = value; }
    }

  	/// <summary>
  	/// Keeps any unknown fields so they are re-emitted when the message is serialized again.
  	/// </summary>
  	private IExtension extensionObject;
  	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
