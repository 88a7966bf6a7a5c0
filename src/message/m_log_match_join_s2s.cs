/*
 * Defines the protobuf-net contract for a server-to-server record of one match join. Eleven
 * optional fields are numbered 1 to 11, and those numbers, not the property names, identify each
 * value on the wire. Each property is a plain wrapper over a private backing field. Every field
 * carries a DefaultValue that equals its initial value, so protobuf-net leaves out any field still
 * at its default. A receiver reading a missing field gets 0 or an empty string back.
 */
using System;
using ProtoBuf;

namespace message
{
	/// <summary>
	/// The contract name matches the class name, so the message keeps a stable schema name if the
	/// class is renamed.
	/// </summary>
	[Serializable, ProtoContract(Name=@"m_log_match_join_s2s")]
	  public class m_log_match_join_s2s : IExtensible
  {
	  public m_log_match_join_s2s() {}
	  
	  private int _platform_id;
	  /// <summary>
	  /// IsRequired = false together with DefaultValue(0) means a platform_id of 0 is never
	  /// written. A reader therefore cannot tell a zero from an unset value.
	  /// </summary>
	  [ProtoMember(1, IsRequired = false, Name=@"platform_id", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int platform_id
	  {
			get { return _platform_id; }
			set { _platform_id = value; }
	  }
	  /// <summary>
	  /// Starts as string.Empty rather than null, so the value matches the DefaultValue("") below
	  /// and is skipped on the wire until it is set.
	  /// </summary>
	  private string _device = string.Empty;
	  [ProtoMember(2, IsRequired = false, Name=@"device", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string device
		{
			get { return _device; }
			set { _device = value; }
		}
	  private int _match_id;
	  [ProtoMember(3, IsRequired = false, Name=@"match_id", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int match_id
	  {
			get { return _match_id; }
			set { _match_id = value; }
	  }
	  private ulong _role_id;
	  /// <summary>
	  /// TwosComplement on an unsigned type is a plain varint, so the full 64-bit range
	  /// round-trips.
	  /// </summary>
	  [ProtoMember(4, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]		
		public ulong role_id
	  {
			get { return _role_id; }
			set { _role_id = value; }
	  }
	  private string _account_name = string.Empty;
	  [ProtoMember(5, IsRequired = false, Name=@"account_name", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string account_name
		{
			get { return _account_name; }
			set { _account_name = value; }
		}
	  private int _dim_level;
	  [ProtoMember(6, IsRequired = false, Name=@"dim_level", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dim_level
	  {
			get { return _dim_level; }
			set { _dim_level = value; }
	  }
	  private int _status;
	  [ProtoMember(7, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int status
	  {
			get { return _status; }
			set { _status = value; }
	  }
	  private int _result;
	  [ProtoMember(8, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int result
	  {
			get { return _result; }
			set { _result = value; }
	  }
	  /// <summary>
	  /// start_time and end_time are 32-bit signed varints. A negative value would take ten bytes
	  /// on the wire.
	  /// </summary>
	  private int _start_time;
	  [ProtoMember(9, IsRequired = false, Name=@"start_time", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int start_time
	  {
			get { return _start_time; }
			set { _start_time = value; }
	  }
	  private int _end_time;
	  [ProtoMember(10, IsRequired = false, Name=@"end_time", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int end_time
	  {
			get { return _end_time; }
			set { _end_time = value; }
	  }
	  private int _match_mode;
	  [ProtoMember(11, IsRequired = false, Name=@"match_mode", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int match_mode
	  {
			get { return _match_mode; }
			set { _match_mode = value; }
	  }
	  /// <summary>
	  /// Stores any fields this class does not declare, so a message with newer field numbers keeps
	  /// that data when it is read and written again.
	  /// </summary>
	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
