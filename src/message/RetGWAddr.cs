/*
 * Carries two required strings, an address and a key, as a protobuf-net message; the numbers 1 and
 * 2 in the attributes identify each value on the wire, not the property names, so renumbering a
 * member breaks its peers.
 */
namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RetGWAddr")]
    public class RetGWAddr : global::ProtoBuf.IExtensible {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Address", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Address { get; set; }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Key { get; set; }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
