/*
 * Builds an outgoing package on a 2048-argument ByteBuffer. The header holds a zero placeholder,
 * the code and a sequence number taken from a static counter shared by all instances. Pack later
 * writes the big-endian total length over that placeholder.
 */
using System;
using System.Text;

namespace PrireLin.Net.Sockets
{
    public class PackageOut : ByteBuffer, IPackageOut, IMsgOutPutByteArray
    {
        private int _code;
        private static int packageIndex = 0;

        public PackageOut(int code)
            : base(2048)
        {
            PushInt(0);
            PushInt(code);
            // The counter returns to 0 after reaching int.MaxValue - 1, so sequence numbers run
            // from 1 to int.MaxValue - 1 and then start again at 1.
            if (packageIndex == int.MaxValue - 1)
            {
                packageIndex = 0;
            }
            PushInt(++packageIndex);
            _code = code;
        }

        public int code
        {
            get { return _code; }
        }

        public virtual void Pack()
        {
            byte[] by;
            if (BitConverter.IsLittleEndian)
            {
                by = EdianConvert.GetConvertEdian(BitConverter.GetBytes(_length));
            }
            else
            {
                by = BitConverter.GetBytes(_length);
            }
            // Overwrites the first four bytes of _tempBytes, where the zero placeholder was
            // pushed.
            Array.Copy(by, 0, _tempBytes, 0, by.Length);
        }
    }
}
