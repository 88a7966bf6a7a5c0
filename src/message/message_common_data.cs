/*
 * Declares three protobuf-net message contracts: an account record, one set of match statistics,
 * and a weekly list that repeats the statistics message. Each property is backed by a private
 * field and tagged with a field number and a wire name. The numbers, not the C# names, identify
 * fields on the wire, so they must stay fixed for existing peers. Each class keeps an extension
 * object so that unknown fields read from a stream are retained.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"m_account_data")]
    public partial class m_account_data : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Field 1 is required, so protobuf-net writes it even when it holds 0. TwosComplement
        /// means a plain varint, e.g. 300 takes two bytes.
        /// </summary>
        private ulong _role_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }
        /// <summary>
        /// Strings use the default length-prefixed UTF-8 encoding, here under field 2.
        /// </summary>
        private string _account;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string account
        {
            get { return _account; }
            set { _account = value; }
        }
        private string _password;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }
        /// <summary>
        /// An unsigned varint that is required, so it is written even when 0.
        /// </summary>
        private uint _create_time;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"create_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint create_time
        {
            get { return _create_time; }
            set { _create_time = value; }
        }
        /// <summary>
        /// Optional with default "": protobuf-net omits the field when it equals the default, and a
        /// reader then keeps the "" from the initializer.
        /// </summary>
        private string _tel = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"tel", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute("")]
        public string tel
        {
            get { return _tel; }
            set { _tel = value; }
        }
        /// <summary>
        /// Optional numbers default to 0 and are skipped when 0. A state of 0 adds nothing to the
        /// message, while 5 adds one tag byte and one value byte.
        /// </summary>
        private uint _state = default(uint);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// Required again after optional fields 5 and 6; required and optional tags are
        /// interleaved, so check IsRequired per property rather than by position.
        /// </summary>
        private string _device_token;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"device_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string device_token
        {
            get { return _device_token; }
            set { _device_token = value; }
        }
        private string _device_type;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"device_type", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string device_type
        {
            get { return _device_type; }
            set { _device_type = value; }
        }
        private uint _location = default(uint);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"location", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint location
        {
            get { return _location; }
            set { _location = value; }
        }
        /// <summary>
        /// A ulong under TwosComplement is an unsigned varint, so small amounts stay short: 100
        /// fits in one byte, while 2^32 needs five.
        /// </summary>
        private ulong _money = default(ulong);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
        public ulong money
        {

            get { return _money; }
            set { _money = value; }
        }
        private uint _level = default(uint);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint level
        {

            get { return _level; }
            set { _level = value; }
        }
        private ulong _exp = default(ulong);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
        public ulong exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        /// <summary>
        /// Bools use the default format, a varint 0 or 1; false is the default and is omitted.
        /// </summary>
        private bool _showpos = default(bool);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"showpos", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool showpos
        {
            get { return _showpos; }
            set { _showpos = value; }
        }
        private string _email = "";
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"email", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute("")]
        public string email
        {
            get { return _email; }
            set { _email = value; }
        }
        private uint _age = default(uint);
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"age", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint age
        {
            get { return _age; }
            set { _age = value; }
        }
        private string _sign = "";
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"sign", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute("")]
        public string sign
        {
            get { return _sign; }
            set { _sign = value; }
        }
        private uint _sex = default(uint);
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        private uint _scores = default(uint);
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"scores", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint scores
        {
            get { return _scores; }
            set { _scores = value; }
        }
        private bool _isbind = default(bool);
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"isbind", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool isbind
        {
            get { return _isbind; }
            set { _isbind = value; }
        }
        private uint _fans = default(uint);
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"fans", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint fans
        {
            get { return _fans; }
            set { _fans = value; }
        }
        //平台ID
        private int _platform_id = default(int);
        /// <summary>
        /// Signed int with TwosComplement rather than ZigZag: a negative platform_id such as -1 is
        /// written as a ten-byte varint, while 0 is omitted as the default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"platform_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int platform_id
        {
            get { return _platform_id; }
            set { _platform_id = value; }
        }
        /// <summary>
        /// Required signed value: written even when 0, and a negative value costs ten bytes like
        /// platform_id.
        /// </summary>
        private int _login_time;
        [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name = @"login_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int login_time
        {
            get { return _login_time; }
            set { _login_time = value; }
        }
        private int _offline_time = default(int);
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"offline_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int offline_time
        {
            get { return _offline_time; }
            set { _offline_time = value; }
        }
        /// <summary>
        /// Holds fields read from the stream that this class does not declare. It is created on
        /// first use when createIfMissing is true and left as it is otherwise.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"m_match_statistic_data")]
    public partial class m_match_statistic_data : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// All eleven fields of this message are optional with default 0, so a fresh instance
        /// serializes to an empty message and every counter reads back as 0.
        /// </summary>
        private int _match_count = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"match_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int match_count
        {
            get { return _match_count; }
            set { _match_count = value; }
        }
        /// <summary>
        /// wins, draw and failure are separate counters; nothing in the class ties their sum to
        /// match_count.
        /// </summary>
        private int _wins = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"wins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int wins
        {
            get { return _wins; }
            set { _wins = value; }
        }
        private int _draw = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"draw", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int draw
        {
            get { return _draw; }
            set { _draw = value; }
        }
        private int _failure = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"failure", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int failure
        {
            get { return _failure; }
            set { _failure = value; }
        }
        /// <summary>
        /// A signed int, so a negative score is written as a ten-byte varint.
        /// </summary>
        private int _score = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }
        private int _mvp_count = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"mvp_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int mvp_count
        {
            get { return _mvp_count; }
            set { _mvp_count = value; }
        }
        private int _goal_count = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"goal_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int goal_count
        {
            get { return _goal_count; }
            set { _goal_count = value; }
        }
        private int _assist_count = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"assist_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int assist_count
        {
            get { return _assist_count; }
            set { _assist_count = value; }
        }
        private int _steal_count = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"steal_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int steal_count
        {
            get { return _steal_count; }
            set { _steal_count = value; }
        }
        private int _intercept_count = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"intercept_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int intercept_count
        {
            get { return _intercept_count; }
            set { _intercept_count = value; }
        }
        /// <summary>
        /// Field 11 is the highest tag here; a new field needs a number not used above.
        /// </summary>
        private int _recode_time = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"recode_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int recode_time
        {
            get { return _recode_time; }
            set { _recode_time = value; }
        }
        /// <summary>
        /// Same extension holder as in m_account_data: unknown fields from a newer sender are kept
        /// here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"m_week_statistic_list")]
    public partial class m_week_statistic_list : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Readonly and never null: protobuf-net fills a repeated field by adding to the existing
        /// list. Deserializing appends one m_match_statistic_data per week_recode entry, in stream
        /// order, each read from a length-prefixed embedded message.
        /// </summary>
        private readonly global::System.Collections.Generic.List<m_match_statistic_data> _week_recode = new global::System.Collections.Generic.List<m_match_statistic_data>();
        /// <summary>
        /// An empty list writes nothing, and a reader with no entries keeps an empty list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"week_recode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<m_match_statistic_data> week_recode
        {
            get { return _week_recode; }
        }
        /// <summary>
        /// Retains unknown fields for this list message in the same way as the other two classes.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
