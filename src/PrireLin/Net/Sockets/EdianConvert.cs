/*
 * Makes a new array holding the input bytes in reverse order, so little-endian output from
 * BitConverter can be written in big-endian order.
 */
namespace PrireLin.Net.Sockets
{
    /// <summary>
    /// Class: EdianConvert
    /// 功能: 大小端字节序操作类
    /// </summary>
    public class EdianConvert
    {
        public EdianConvert()
        {
        }
        /// <summary>
        /// 转成Edian
        /// </summary>
        public static byte[] GetConvertEdian(byte[] data)
        {
            int length = data.Length;
            byte[] targets = new byte[length];
            for (int i = 0; i < length; i++)
            {
                // Slot i takes the byte mirrored from the end, so {1,2,3} becomes {3,2,1}; the
                // input array is left unchanged.
                targets[i] = data[length - i - 1];
            }
            return targets;
        }

    }
}
