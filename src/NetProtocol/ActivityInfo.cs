/*
 * Binds an int id to an ActivityReward array, which stays null until set.
 */
namespace NetProtocol
{
    public class ActivityInfo
    {
        public int id;
        public ActivityReward[] rewards;
    }
}
