/*
 * Records one logout as a flat protobuf-net message of fourteen required fields. These hold
 * identifying values for platform, device, role and account, levels and times at login and logout,
 * a duration, a reason id with a message string, and client identifiers. Every field is written on
 * each serialization even when zero, and values are matched on read by their field numbers.
 */
namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"m_log_quit_s2s")]
    public class m_log_quit_s2s : global::ProtoBuf.IExtensible {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int platform { get; set; }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"device", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string device { get; set; }
        /// <summary>
        /// role_id is an unsigned 64-bit varint, so large ids round-trip without sign loss but can
        /// take up to ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong role_id { get; set; }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"account_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string account_name { get; set; }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"login_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int login_level { get; set; }
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"logout_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int logout_level { get; set; }
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"logout_ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string logout_ip { get; set; }
        /// <summary>
        /// Times are 32-bit signed ints sent as plain varints; time_duration is a separate field
        /// that this class never computes from login_time and logout_time.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"login_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int login_time { get; set; }
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"logout_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int logout_time { get; set; }
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"time_duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int time_duration { get; set; }
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"reason_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int reason_id { get; set; }
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string msg { get; set; }
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"did", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string did { get; set; }
        [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"game_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string game_version { get; set; }
        /// <summary>
        /// Holds any fields read from the wire that this class does not declare, so they survive a
        /// read and re-write of the same instance; it is created only when requested with
        /// createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
