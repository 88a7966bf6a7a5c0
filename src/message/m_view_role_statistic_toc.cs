/*
 * Bundles an optional role id with three optional nested records of type m_match_statistic_data,
 * named today, week and career. Each record set to an object is written as a length-prefixed
 * sub-message under its own field number.
 */
namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"m_view_role_statistic_toc")]
    public class m_view_role_statistic_toc : global::ProtoBuf.IExtensible {
        /// <summary>
        /// A role_id of 0 equals the default and is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong role_id { get; set; }

        /// <summary>
        /// A null record matches DefaultValue(null) and is skipped on write, so a reader gets null
        /// for any record the sender left unset and must check before use.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"today_record", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public m_match_statistic_data today_record { get; set; }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"week_record", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public m_match_statistic_data week_record { get; set; }

        [global::System.ComponentModel.DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"career_record", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public m_match_statistic_data career_record { get; set; }
        #region IExtensible
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }

}
