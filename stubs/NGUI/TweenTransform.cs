// Stand-in for the NGUI plugin: TweenTransform, which moves, turns and scales the object from one
// transform's placement to another's.
using UnityEngine;

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    private Vector3 mPos;
    private Quaternion mRot;
    private Vector3 mScale;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null) return;
        Transform t = transform;
        if (from == null)
        {
            // When from is unset, this stub makes a new GameObject for it each update; NGUI's
            // TweenTransform instead caches the starting placement once and creates no object.
            from = new GameObject(name + " From").transform;
            from.position = t.position;
            from.rotation = t.rotation;
            from.localScale = t.localScale;
            mPos = t.position;
            mRot = t.rotation;
            mScale = t.localScale;
        }
        else
        {
            mPos = from.position;
            mRot = from.rotation;
            mScale = from.localScale;
        }
        t.position = mPos * (1f - factor) + to.position * factor;
        t.localScale = mScale * (1f - factor) + to.localScale * factor;
        t.rotation = Quaternion.Slerp(mRot, to.rotation, factor);
    }
}
