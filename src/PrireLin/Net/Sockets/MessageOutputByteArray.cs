/*
 * Builds an outgoing message by storing each pushed value as its own big-endian byte chunk and
 * then joining the chunks. Each Push method encodes one value into a fresh array and passes it to
 * pushByteArray. pushByteArray grows the chunk table when it is full and adds the chunk's size to
 * the running length. ToByteArray joins the chunks in push order and caches the result, so later
 * pushes do not appear once a non-empty array has been cached.
 */
using System.Text;

namespace PrireLin.Net.Sockets
{
    /// <summary>
    /// 转换成大小端
    /// </summary>
    public class MessageOutputByteArray : IMsgOutPutByteArray
    {
        /// <summary>
        /// Capacity of buffArray, kept equal to its length as the table doubles.
        /// </summary>
        private int buffArrayLen;
        /// <summary>
        /// One slot per push; subclasses may replace a stored chunk directly.
        /// </summary>
        protected byte[][] buffArray;
        /// <summary>
        /// Index of the next empty slot, which is also the number of chunks pushed.
        /// </summary>
        protected int position;
        /// <summary>
        /// Total bytes across all chunks, and the size of the array that ToByteArray builds.
        /// </summary>
        protected int _length;
        private int _code;
        private byte[] content;
        #region 公有方法
        public MessageOutputByteArray()
        {
            buffArray = new byte[32][];
            buffArrayLen = 32;
        }

        public void PushByte(byte by)
        {
            pushByteArray(new byte[] { by });
        }

        public void PushSByte(sbyte by)
        {
            PushByte((byte)by);
        }

        public void PushUShort(ushort Num)
        {
            byte[] bs = new byte[2];
            // Most significant byte goes first, so 0x1234 is stored as 12 34.
            bs[1] = (byte)Num;
            bs[0] = (byte)(Num >> 8);
            pushByteArray(bs);
        }

        public void PushShort(short Num)
        {
            PushUShort((ushort)Num);
        }

        public void PushUInt(uint Num)
        {
            byte[] bs = new byte[4];
            bs[3] = (byte)Num;
            bs[2] = (byte)(Num >> 8);
            bs[1] = (byte)(Num >> 16);
            bs[0] = (byte)(Num >> 24);
            pushByteArray(bs);
        }

        public void PushInt(int Num)
        {
            PushUInt((uint)Num);
        }

        public void PushULong(ulong value)
        {
            byte[] targets = new byte[8];
            targets[7] = (byte)(value);
            targets[6] = (byte)(value >> 8);
            targets[5] = (byte)(value >> 16);
            targets[4] = (byte)(value >> 24);
            targets[3] = (byte)(value >> 32);
            targets[2] = (byte)(value >> 40);
            targets[1] = (byte)(value >> 48);
            targets[0] = (byte)(value >> 56);
            pushByteArray(targets);
        }

        public void PushLong(long Num)
        {
            PushULong((ulong)Num);
        }

        public void PushUTF(string value)
        {
            byte[] data = Encoding.UTF8.GetBytes(value);
            // The prefix is the UTF-8 byte count, not the character count, so "é" writes 00 02
            // followed by its two bytes.
            PushShort((short)data.Length);
            pushByteArray(data);
        }

        public int length
        {
            get { return _length; }
        }

        #endregion 公有方法
        private void pushByteArray(byte[] arr)
        {
            extend();
            buffArray[position++] = arr;
            _length += arr.Length;
        }

        private void extend()
        {
            // Runs before every store, so a full table of 32 slots becomes 64 before the 33rd
            // chunk is placed.
            if (position >= buffArrayLen)
            {
                byte[][] newbuffArray = new byte[buffArrayLen * 2][];
                for (int i = 0; i < buffArray.Length; i++)
                {
                    newbuffArray[i] = buffArray[i];
                }
                buffArrayLen = newbuffArray.Length;
                buffArray = newbuffArray;
            }
        }

        public byte[] ToByteArray()
        {
            if (content != null && content.Length != 0)
                return content;

            byte[] targets = new byte[_length];
            int len = 0;
            // Walks every slot, including unused null ones at the end, which are skipped.
            foreach (byte[] buffer in buffArray)
            {
                if (buffer == null || buffer.Length == 0)
                    continue;

                foreach (byte b in buffer)
                {
                    targets[len++] = b;
                }
            }
            content = targets;
            return targets;
        }

        public byte[] GetByteArray(int index, int Length)
        {
            // A range running past the end returns an empty array instead of throwing.
            if ((index + Length) > _length)
            {
                return new byte[0];
            }

            byte[] targets = new byte[Length];
            int offset = -1;
            int len = 0;
            foreach (byte[] buffer in buffArray)
            {
                if (buffer == null || buffer.Length == 0)
                    continue;

                foreach (byte b in buffer)
                {
                    // offset counts every byte across the chunks, so with three 4-byte chunks,
                    // index 4 and Length 4 copy exactly the second chunk.
                    if (++offset >= index && offset < index + Length)
                    {
                        targets[len++] = b;
                    }
                }
            }
            return targets;
        }
    }
}
