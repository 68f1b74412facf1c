/*
 * Each Push first calls Ensure, which grows the array until the write fits; writes advance
 * _length, and ToByteArray copies out only the written prefix, so the buffer stays usable for more
 * pushes.
 */
using System;

namespace PrireLin.Net.Sockets
{
    /// <summary>
    /// A growable write buffer; every value is written big-endian (high byte first).
    /// _tempBytes holds the bytes, _length the count written so far.
    /// </summary>
    public class ByteBuffer : IMsgOutPutByteArray
    {
        protected byte[] _tempBytes;
        protected int _length;

        public ByteBuffer(int capacity)
        {
            // A capacity of zero or less falls back to 16 bytes.
            _tempBytes = new byte[capacity > 0 ? capacity : 16];
        }

        public int length
        {
            get { return _length; }
        }

        private void Ensure(int count)
        {
            if (_length + count <= _tempBytes.Length)
                return;
            // Doubling repeats until the write fits: 16 bytes holding 14, plus 4 more, grows to
            // 32.
            int size = _tempBytes.Length * 2;
            while (size < _length + count)
                size *= 2;
            byte[] bigger = new byte[size];
            Buffer.BlockCopy(_tempBytes, 0, bigger, 0, _length);
            _tempBytes = bigger;
        }

        public void PushInt(int num)
        {
            Ensure(4);
            // Each cast keeps the low 8 bits, so 0x01020304 is written as 01 02 03 04.
            _tempBytes[_length++] = (byte)(num >> 24);
            _tempBytes[_length++] = (byte)(num >> 16);
            _tempBytes[_length++] = (byte)(num >> 8);
            _tempBytes[_length++] = (byte)num;
        }

        public void PushBytes(byte[] data)
        {
            // A null array throws here, before anything is written.
            Ensure(data.Length);
            Buffer.BlockCopy(data, 0, _tempBytes, _length, data.Length);
            _length += data.Length;
        }

        public byte[] ToByteArray()
        {
            byte[] result = new byte[_length];
            Buffer.BlockCopy(_tempBytes, 0, result, 0, _length);
            return result;
        }
    }
}
