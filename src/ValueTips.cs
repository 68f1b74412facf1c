/*
 * Shows a message, plays its tween forward, and destroys the object when OnTweenFinish is called.
 */
using UnityEngine;

public class ValueTips : MonoBehaviour 
{
    public UILabel  text;
    public UIPlayTween tween;
    public void SetData(string msg)
    {
        text.text = msg;
        tween.Play(true);
    }

    public void OnTweenFinish()
    {
        Destroy(gameObject);
    }
}
