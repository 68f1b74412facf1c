// Stand-in for the NGUI plugin: UICamera's touch record (position and drag deltas).
using UnityEngine;

public class MouseOrTouch
{
    public Vector2 pos;
    public Vector2 delta;
    public Vector2 totalDelta;
    public GameObject current;
}
