/*
 * Carries one required integer, line_id, as protobuf field 1. It is always written, even as 0, and
 * it is varint-encoded, so 300 goes out as the key 0x08 followed by 0xAC 0x02.
 */
namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"m_log_delete_line_s2s")]
    public class m_log_delete_line_s2s : global::ProtoBuf.IExtensible {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"line_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int line_id { get; set; }
        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }

}
