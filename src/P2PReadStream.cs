/*
 * Reads a received voice packet in the layout P2PWriteStream writes: fixed-width BitConverter
 * numbers, byte arrays behind a 4-byte length. Reading starts after the protocol byte.
 */
using System;

public class P2PReadStream
{
    private readonly byte[] mData;
    private int mPos;

    /// <summary>
    /// A stream over a whole packet, positioned at offset (1 skips the protocol byte).
    /// </summary>
    public P2PReadStream(byte[] data, int offset = 1)
    {
        mData = data;
        mPos = offset;
    }

    /// <summary>
    /// Length of the whole packet in bytes.
    /// </summary>
    public int GetLength()
    {
        return mData.Length;
    }

    public int ReadInt()
    {
        int v = BitConverter.ToInt32(mData, mPos);
        mPos += 4;
        return v;
    }

    public ulong ReadULong()
    {
        ulong v = BitConverter.ToUInt64(mData, mPos);
        mPos += 8;
        return v;
    }

    public byte[] ReadBytes()
    {
        int length = ReadInt();
        byte[] bytes = new byte[length];
        Array.Copy(mData, mPos, bytes, 0, length);
        mPos += length;
        return bytes;
    }

    public T ReadData<T>() where T : P2PStreamData, new()
    {
        T data = new T();
        data.Read(this);
        return data;
    }
}
