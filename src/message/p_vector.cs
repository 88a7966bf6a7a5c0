/*
 * Vectors nested in other messages. p_vector2 and p_vector3 carry floats as 4 raw bytes each;
 * p_vector2_int and p_vector3_int carry positions and velocities packed as hundredths (see
 * Protocal.Int2Float) as ZigZag varints, so negative values stay short. Every coordinate is
 * required and is written even when it is 0.
 */
namespace message
{
  /// <summary>
  /// A p_vector2 is always 10 bytes: each required float is a tag byte plus 4 bytes whatever its
  /// value. NaN and infinity travel as their bit patterns.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_vector2")]
  public class p_vector2 : global::ProtoBuf.IExtensible
  {
    private float _x;
    private float _y;
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// For a float, FixedSize is the 32-bit wire type, so 0.5 and 1e30 cost the same 5 bytes
    /// including the tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float x
    {
      get { return this._x; }
      set { this._x = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float y
    {
      get { return this._y; }
      set { this._y = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// A p_vector3 is always 15 bytes: three required floats, each a tag byte plus 4 bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_vector3")]
  public class p_vector3 : global::ProtoBuf.IExtensible
  {
    private float _x;
    private float _y;
    private float _z;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float x
    {
      get { return this._x; }
      set { this._x = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float y
    {
      get { return this._y; }
      set { this._y = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float z
    {
      get { return this._z; }
      set { this._z = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// The coordinates are ints, so a value must be scaled to whole units before sending. Any
  /// fraction below that unit is lost.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_vector2_int")]
  public class p_vector2_int : global::ProtoBuf.IExtensible
  {
    private int _x;
    private int _y;
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// ZigZag maps n to 2n for n &gt;= 0 and to -2n - 1 for n &lt; 0, so -1 becomes 1, 1 becomes 2
    /// and -250 becomes 499. Values from -64 to 63 fit one varint byte and -8192 to 8191 fit two.
    /// Any int needs at most five bytes, where TwosComplement would spend ten on every negative
    /// value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int x
    {
      get { return this._x; }
      set { this._x = value; }
    }

    /// <summary>
    /// Since the field is required, a 0 coordinate still costs a tag byte and a zero byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int y
    {
      get { return this._y; }
      set { this._y = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Each coordinate is a tag byte plus a ZigZag varint, so the size runs from 6 bytes up to 18.
  /// For example, (-250, 0, 1000) takes (1+2) + (1+1) + (1+2) = 8 bytes, because 1000 becomes 2000,
  /// a two-byte varint.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_vector3_int")]
  public class p_vector3_int : global::ProtoBuf.IExtensible
  {
    private int _x;
    private int _y;
    private int _z;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int x
    {
      get { return this._x; }
      set { this._x = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int y
    {
      get { return this._y; }
      set { this._y = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int z
    {
      get { return this._z; }
      set { this._z = value; }
    }


    #region Implementation of IExtensible
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    #endregion
  }
}
