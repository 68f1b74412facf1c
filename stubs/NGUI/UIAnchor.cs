// Stand-in for the NGUI plugin: UIAnchor, which keeps the object at a side or corner of the screen
// seen by its camera; here it holds the camera and the side.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Camera uiCamera;
    public Side side = Side.Center;
}
