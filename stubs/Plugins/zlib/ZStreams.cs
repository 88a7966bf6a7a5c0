// Stand-in for zlib.net (namespace zlib): ZInputStream/ZOutputStream reading and writing the zlib format (with header), over SharpZipLib's Inflater/Deflater.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace zlib
{
    public static class zlibConst
    {
        public const int Z_DEFAULT_COMPRESSION = -1;
    }

    // Inflates zlib data read from the given stream.
    public class ZInputStream : Stream
    {
        private readonly InflaterInputStream _inflater;

        /// <summary>
        /// This ZInputStream derives from Stream, while zlib.NET's derives from BinaryReader, so
        /// BinaryReader members such as ReadInt32 or ReadString are not available here.
        /// </summary>
        public ZInputStream(Stream input)
        {
            _inflater = new InflaterInputStream(input, new Inflater(false));
            _inflater.IsStreamOwner = true;
        }

        // Fills buffer[off..off+len) as far as the data lasts; returns the count, or -1 at the end.
        public int read(byte[] buffer, int off, int len)
        {
            if (len == 0)
            {
                return 0;
            }
            int total = Read(buffer, off, len);
            return total > 0 ? total : -1;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int total = 0;
            while (total < count)
            {
                int n = _inflater.Read(buffer, offset + total, count - total);
                if (n <= 0)
                {
                    break;
                }
                total += n;
            }
            return total;
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _inflater.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    // Deflates what is written into zlib data on the given stream; finish() writes the end of it.
    public class ZOutputStream : Stream
    {
        private readonly DeflaterOutputStream _deflater;
        private bool _finished;

        public ZOutputStream(Stream output, int level)
        {
            _deflater = new DeflaterOutputStream(output, new Deflater(level, false));
            _deflater.IsStreamOwner = true;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (_finished)
            {
                throw new InvalidOperationException("The zlib stream is already finished.");
            }
            _deflater.Write(buffer, offset, count);
        }

        public void finish()
        {
            if (!_finished)
            {
                _deflater.Finish();
                _finished = true;
            }
        }

        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return !_finished; }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override void Flush()
        {
            _deflater.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        // Closing finishes the data and closes the stream underneath.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                finish();
                _deflater.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
