namespace NetProtocol
{
    /// <summary>
    /// One feeding step: progress gained and its critical rate (over 100 is a critical hit).
    /// </summary>
    public class ProgressCri
    {
        public int progress;
        public int critical;
    }
}
