/*
 * Reply to a speaking request, with three optional unsigned fields numbered 1 to 3. Each field is
 * a plain varint. Any value equal to 0 is left off the wire, so a receiver reads 0 both for an
 * explicit zero and for a field the sender never set.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"RetToSpeak")]
  public class RetToSpeak : IExtensible
  {
      /// <summary>
      /// The code does not interpret RetCode here. Callers decide what each value means, and 0 is
      /// also what an absent field reads as.
      /// </summary>
      private uint _RetCode;
      [ProtoMember(1, IsRequired = false, Name=@"RetCode", DataFormat = DataFormat.TwosComplement)]
      [DefaultValue(default(uint))]
      public uint RetCode
      {
          get { return _RetCode; }
          set { _RetCode = value; }
      }
      
      private uint _Money;
      [ProtoMember(2, IsRequired = false, Name=@"Money", DataFormat = DataFormat.TwosComplement)]
      [DefaultValue(default(uint))]
      public uint Money
      {
          get { return _Money; }
          set { _Money = value; }
      }
      
      private uint _Time;
      [ProtoMember(3, IsRequired = false, Name=@"Time", DataFormat = DataFormat.TwosComplement)]
      [DefaultValue(default(uint))]
      public uint Time
      {
          get { return _Time; }
          set { _Time = value; }
      }
      
  	/// <summary>
  	/// Holds unrecognised fields so that they survive when the message is read and written again.
  	/// </summary>
  	private IExtension extensionObject;
  	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
