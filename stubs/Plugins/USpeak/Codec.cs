// Stand-in for the USpeak voice codec API (MoPhoGames.USpeak.Codec): ICodec, BandMode and SpeexCodec, here a real G.711 mu-law codec (one byte per 16-bit sample).
namespace MoPhoGames.USpeak.Codec
{
    public enum BandMode
    {
        Narrow,
        Wide,
    }

    public interface ICodec
    {
        byte[] Encode(short[] data, BandMode mode);

        short[] Decode(byte[] data, BandMode mode);
    }

    // Not Speex itself: each sample is companded to one mu-law byte and expanded back, so the
    // samples survive with the small error of 8-bit logarithmic quantisation, whatever the band mode.
    public class SpeexCodec : ICodec
    {
        private const int Bias = 0x84;
        private const int Clip = 32635;

        public byte[] Encode(short[] data, BandMode mode)
        {
            if (data == null)
            {
                return new byte[0];
            }
            byte[] result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                result[i] = EncodeSample(data[i]);
            }
            return result;
        }

        public short[] Decode(byte[] data, BandMode mode)
        {
            if (data == null)
            {
                return new short[0];
            }
            short[] result = new short[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                result[i] = DecodeSample(data[i]);
            }
            return result;
        }

        private static byte EncodeSample(short value)
        {
            int sample = value;
            int sign = 0;
            if (sample < 0)
            {
                sign = 0x80;
                sample = -sample;
            }
            if (sample > Clip)
            {
                sample = Clip;
            }
            sample += Bias;
            int exponent = 7;
            for (int mask = 0x4000; (sample & mask) == 0 && exponent > 0; mask >>= 1)
            {
                exponent--;
            }
            int mantissa = (sample >> (exponent + 3)) & 0x0F;
            return (byte)~(sign | (exponent << 4) | mantissa);
        }

        private static short DecodeSample(byte code)
        {
            int u = ~code & 0xFF;
            int exponent = (u >> 4) & 0x07;
            int mantissa = u & 0x0F;
            int sample = (((mantissa << 3) + Bias) << exponent) - Bias;
            return (short)((u & 0x80) != 0 ? -sample : sample);
        }
    }
}
