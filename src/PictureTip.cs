/*
 * Shows a sprite icon above a character by setting its sprite name, and returns the object to the
 * pool when the image's position tween finishes.
 */
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using Config;

/// <summary>
/// 头顶上的提示
/// </summary>
public class PictureTip : MonoBehaviour
{
    private UISprite _imgHint;
    private TweenPosition _tween;
    void Awake()
    {
        _InitReference();
    }
    void _InitReference()
    {
        _imgHint = UIUtil.GetChildByName<UISprite>(gameObject, "imgHint");
        _tween = _imgHint.GetComponent<TweenPosition>();
        _tween.onFinished.Add(new EventDelegate(new EventDelegate.Callback(_DestroyMyself))); 
    }
    public void UpdateContent(string picture, float showTime = 3f)
    {
        _imgHint.spriteName = picture;
    }

    void _DestroyMyself()
    {
        Pool.Recycle(gameObject, false);
    }
}
