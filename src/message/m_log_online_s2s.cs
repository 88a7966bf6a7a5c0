/*
 * Defines an online-statistics report: m_log_online_s2s carries a required line_id and a repeated
 * list of m_online_item entries, each holding optional platform, device and count values. An
 * optional item field equal to its declared default (0 or empty string) is left out of the output,
 * so an all-zero item encodes as an empty sub-message.
 */
namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"m_online_item")]
    public class m_online_item : global::ProtoBuf.IExtensible {
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"platform_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int platform_id { get; set; }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"device", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string device {
            get { return _device; }
            set { _device = value; }
        }
        /// <summary>
        /// Starting at string.Empty matches the DefaultValue of "", so a new item skips this field
        /// when written, and one read without it reports an empty string rather than null.
        /// </summary>
        private string _device = string.Empty;

        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"total_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int total_count { get; set; }

        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"total_device", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int total_device { get; set; }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"total_ipcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int total_ipcount { get; set; }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"m_log_online_s2s")]
    public class m_log_online_s2s : global::ProtoBuf.IExtensible {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"line_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int line_id { get; set; }
        [global::ProtoBuf.ProtoMember(2, Name = @"online_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<m_online_item> online_list {
            get { return _online_list; }
        }

        private readonly global::System.Collections.Generic.List<m_online_item> _online_list = new global::System.Collections.Generic.List<m_online_item>();
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
