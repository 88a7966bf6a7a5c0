/*
 * Declares a protobuf-net message with no fields, so an instance serializes to zero bytes unless
 * unknown fields were kept from an earlier read.
 */
namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"m_log_excute_s2s")]
    public class m_log_excute_s2s : global::ProtoBuf.IExtensible {
        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
}
