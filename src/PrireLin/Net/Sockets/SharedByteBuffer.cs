using System;

namespace PrireLin.Net.Sockets
{
    /// <summary>
    /// A read cursor over a slice of a byte array shared with the caller (no copy); every value
    /// is read big-endian. Reading past the slice throws.
    /// </summary>
    public class SharedByteBuffer
    {
        protected byte[] _source;
        protected int _end;
        protected int _position;

        public SharedByteBuffer(byte[] source, int start, int length)
        {
            _source = source;
            _end = start + length;
            _position = start;
        }

        /// <summary>Bytes left to read.</summary>
        public int bytesAvailable
        {
            get { return _end - _position; }
        }

        private void Need(int count)
        {
            if (_position + count > _end)
                throw new IndexOutOfRangeException("SharedByteBuffer: read past the end");
        }

        public int PopInt()
        {
            Need(4);
            int v = (_source[_position] << 24) | (_source[_position + 1] << 16)
                | (_source[_position + 2] << 8) | _source[_position + 3];
            _position += 4;
            return v;
        }

        public byte[] PopBytes(int count)
        {
            Need(count);
            byte[] result = new byte[count];
            Buffer.BlockCopy(_source, _position, result, 0, count);
            _position += count;
            return result;
        }
    }
}
