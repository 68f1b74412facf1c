// Stand-in for the EasyTouch plugin: only the swipe directions a Gesture reports.
public class EasyTouch
{
    public enum SwipeType { None, Left, Right, Up, Down, Other }
}
