/*
 * Plays a tip's tween and returns the object to the pool when told it finished; the centered-label
 * variant also clears the shared static reference.
 */
using UnityEngine;

public class TipsView : MonoBehaviour
{
    public static GameObject centerLabelInstance;
    public UIPanel TipsPanel;
    public UILabel txtTips;
    public UIPlayTween playTween;
    public void onTipsFinished()
    {
        Pool.Recycle(gameObject, false);
    }

    public void onCenterLabelFinished()
    {
        centerLabelInstance = null;
        Pool.Recycle(gameObject, false);
    }

    public void PlayTips()
    {
        playTween.Play(true);
    }
}
