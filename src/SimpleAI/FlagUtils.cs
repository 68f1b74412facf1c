using System;

namespace SimpleAI
{
    public static class FlagUtils
    {
        /// <summary>
        /// Test the flags...
        /// </summary>
        /// <returns><c>true</c>, if well flag was tested, <c>false</c> otherwise.</returns>
        /// <param name="flags">Flags.</param>
        /// <param name="flag">Flag.</param>
        public static bool TestFlag(int flags, int flag)
        {
            // True if any bit of flag is set, not all of them; a zero flag always gives false.
            return ((flags & flag) != 0);
        }

        // Set
        public static int SetFlag(int flags, int flag)
        {
            // The |= changes only the local copy; callers must use the returned value.
            return flags |= flag;
        }

        public static int ClearFlag(int flags, int flag)
        {
            return flags & ~flag;
        }
    }
}
