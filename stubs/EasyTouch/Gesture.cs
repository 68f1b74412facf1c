// Stand-in for the EasyTouch plugin: a gesture as EasyTouch reports it (a plain data holder).
using UnityEngine;

public class Gesture
{
    public EasyTouch.SwipeType swipe;
    public float swipeLength;
    public Vector2 swipeVector;
    public Vector2 position;
    public Vector2 startPosition;
}
