/*
 * Wraps a slice of a received byte array and reads the 12-byte header in the constructor. The
 * first int is skipped, the second becomes code, and the third becomes errCode.
 */
namespace PrireLin.Net.Sockets
{
    public class PackageIn : SharedByteBuffer
    {
        public const int HEADER_SIZE = 12;
        private int _code;
        private int _errCode;
        private int _length;

        public PackageIn(byte[] source, int start, int length)
            : base(source, start, length)
        {
            // This is the slice length, so HasBody is true only when bytes follow the 12-byte
            // header.
            _length = length;
            _ReadHeader();
        }

        private void _ReadHeader()
        {
            // The first header int is read only to move past it.
            PopInt();
            _code = PopInt();
            _errCode = PopInt();
        }

        public int code
        {
            get { return _code; }
        }

        public int errCode
        {
            get { return _errCode; }
        }

        public bool HasBody()
        {
            return _length > HEADER_SIZE;
        }
    }
}
