/*
 * Lists role entries under one account: an optional account string plus a repeated list of nested
 * m_role_info_item entries, each with a required role id, position and level and an optional
 * experience value. The list is read-only and created with the object, so it is never null, and
 * each entry is written as its own length-prefixed field 2.
 */
namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"m_view_role_list_toc")]
    public class m_view_role_list_toc : global::ProtoBuf.IExtensible {
        private global::ProtoBuf.IExtension extensionObject;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string account {
            get { return _account; }
            set { _account = value; }
        }
        /// <summary>
        /// Initialised to string.Empty to match its DefaultValue, so an empty account is left out
        /// of the output, and a message without field 1 reads back as an empty string.
        /// </summary>
        private string _account = string.Empty;
        [global::ProtoBuf.ProtoMember(2, Name = @"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<m_view_role_list_toc.m_role_info_item> list {
            get { return _list; }
        }

        private readonly global::System.Collections.Generic.List<m_view_role_list_toc.m_role_info_item> _list = new global::System.Collections.Generic.List<m_view_role_list_toc.m_role_info_item>();

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"m_role_info_item")]
        public class m_role_info_item : global::ProtoBuf.IExtensible {
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public ulong role_id { get; set; }
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int pos { get; set; }
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int level { get; set; }
            /// <summary>
            /// exp is optional with default 0, so an exp of 0 is not written and a missing exp
            /// reads as 0; the receiver cannot tell those two cases apart.
            /// </summary>
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(ulong))]
            public ulong exp { get; set; }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

    }
}
