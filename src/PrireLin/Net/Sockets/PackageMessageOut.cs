/*
 * Builds an outgoing package from byte chunks. It writes a 12-byte header, and Pack later swaps
 * the leading placeholder for the big-endian total length. Pack must run before ToByteArray,
 * because ToByteArray caches its result.
 */
using System;

namespace PrireLin.Net.Sockets
{
    public class PackageMessageOut : MessageOutputByteArray, IPackageOut, IMsgOutPutByteArray
    {
        private int _code;

        public PackageMessageOut(int code)
        {
            PushInt(0);
            PushInt(code);
            PushInt(0);
            _code = code;
        }

        public int code
        {
            get { return _code; }
        }

        public virtual void Pack()
        {
            byte[] lengthBytes;
            if (BitConverter.IsLittleEndian)
            {
                lengthBytes = EdianConvert.GetConvertEdian(BitConverter.GetBytes(_length));
            }
            else
            {
                lengthBytes = BitConverter.GetBytes(_length);
            }
            // Slot 0 holds the first zero pushed in the constructor. Both chunks are four bytes,
            // so _length stays the same; a 20-byte package writes 00 00 00 14.
            buffArray[0] = lengthBytes;
        }
    }
}
