/*
 * Growable byte buffer for the TCP client: bytes are written or appended at Used, read from Pos,
 * and bytesAvailable is what lies between. Numbers are little-endian. Buf is the whole backing
 * array, so a socket can receive straight into it before Used is set to the count received.
 */
using System;

namespace GNetwork
{
    public class BytesStream
    {
        public byte[] Buf;
        public int Used;
        public int Pos;

        public BytesStream(int capacity)
        {
            Buf = new byte[Math.Max(capacity, 16)];
        }

        public int bytesAvailable
        {
            get { return Used - Pos; }
        }

        public void Clear()
        {
            Used = 0;
            Pos = 0;
        }

        /// <summary>
        /// Appends the unread bytes of other. Bytes already read here are dropped first when the
        /// buffer is short of room, so Pos may move back to 0.
        /// </summary>
        public void Append(BytesStream other)
        {
            Write(other.Buf, other.Pos, other.bytesAvailable);
        }

        public void Write(byte v)
        {
            Reserve(1);
            Buf[Used++] = v;
        }

        public void Write(short v)
        {
            Reserve(2);
            Buf[Used++] = (byte)v;
            Buf[Used++] = (byte)(v >> 8);
        }

        public void Write(byte[] bytes)
        {
            Write(bytes, 0, bytes.Length);
        }

        private void Write(byte[] bytes, int offset, int count)
        {
            Reserve(count);
            Array.Copy(bytes, offset, Buf, Used, count);
            Used += count;
        }

        public byte ReadByte()
        {
            Require(1);
            return Buf[Pos++];
        }

        public short ReadInt16()
        {
            Require(2);
            short v = (short)(Buf[Pos] | (Buf[Pos + 1] << 8));
            Pos += 2;
            return v;
        }

        public byte[] ReadBytes(int count)
        {
            Require(count);
            byte[] bytes = new byte[count];
            Array.Copy(Buf, Pos, bytes, 0, count);
            Pos += count;
            return bytes;
        }

        /// <summary>
        /// Copy of the bytes written so far.
        /// </summary>
        public byte[] GetUsedBytes()
        {
            byte[] bytes = new byte[Used];
            Array.Copy(Buf, 0, bytes, 0, Used);
            return bytes;
        }

        private void Require(int count)
        {
            if (count < 0 || count > bytesAvailable)
            {
                throw new IndexOutOfRangeException("BytesStream: " + count + " bytes wanted, " + bytesAvailable + " available");
            }
        }

        private void Reserve(int count)
        {
            if (Used + count <= Buf.Length)
            {
                return;
            }
            if (Pos > 0)
            {
                Array.Copy(Buf, Pos, Buf, 0, Used - Pos);
                Used -= Pos;
                Pos = 0;
                if (Used + count <= Buf.Length)
                {
                    return;
                }
            }
            byte[] grown = new byte[Math.Max(Buf.Length * 2, Used + count)];
            Array.Copy(Buf, 0, grown, 0, Used);
            Buf = grown;
        }
    }
}
