/*
 * Implements the USpeak codec interface without compression: Encode writes each 16-bit sample as
 * two bytes in the platform's byte order via BitConverter, and Decode reads them back in pairs.
 */
using MoPhoGames.USpeak.Codec;
using System;
using System.Text;
using UnityEngine;

public class MyAudioCodec : ICodec
{

    public MyAudioCodec()
    { }
    public byte[] Encode(short[] data, BandMode mode)
    {
        if (null == data || data.Length == 0)
        {
            // Null or empty input gives two zero bytes, which Decode turns into one silent sample.
            return new byte[2];
        }
        byte[] res = new byte[data.Length * sizeof(short)];
        for (int i = 0; i < data.Length; ++i)
        {
            byte[] bytes = System.BitConverter.GetBytes(data[i]);
            res[i * 2] = bytes[0];
            res[i * 2 + 1] = bytes[1];
        }
        return res;
    }

    public short[] Decode(byte[] data, BandMode mode)
    {
        // An odd byte count cannot hold whole samples, so one zero sample is returned; a null
        // array throws here.
        if (data.Length % 2 != 0)
        {
            return new short[1];
        }
        int count = data.Length / 2;
        short[] res = new short[count];
        for (int i = 0; i < count; ++i)
        {
            byte[] d = new byte[2] { data[i * 2], data[i * 2 + 1] };
            res[i] = System.BitConverter.ToInt16(d, 0);
        }
        return res;
    }
}
