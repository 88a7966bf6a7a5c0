/*
 * Describes a level change for one role as a flat protobuf-net message of nine required fields:
 * identifying values (platform, device, role id, account name), level and experience before and
 * after, and an integer time. Every field is written on each serialization, even when it holds 0.
 */
namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"m_log_levelup_s2s")]
    public class m_log_levelup_s2s : global::ProtoBuf.IExtensible {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int platform { get; set; }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"device", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string device { get; set; }
        /// <summary>
        /// role_id is sent as an unsigned 64-bit varint: a value below 128 takes one byte after its
        /// key, while a value at or above 2^63 takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong role_id { get; set; }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"account_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string account_name { get; set; }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"last_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int last_level { get; set; }
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"current_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int current_level { get; set; }
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"last_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int last_exp { get; set; }
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"current_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int current_exp { get; set; }
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"happend_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int happend_time { get; set; }
        /// <summary>
        /// Keeps fields read from the wire whose numbers this class does not declare, so they are
        /// written back out on re-serialization. The getter below creates it only when asked with
        /// createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
