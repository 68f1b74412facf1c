/*
 * Plays a tk2d sprite animation above a character and returns itself to the pool when its position
 * tween ends. Awake finds the animator child and hooks the tween's finish, so UpdateContent only
 * swaps in an animation library.
 */
using UnityEngine;
using System;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using Config;

/// <summary>
/// 头顶上的提示
/// </summary>
public class FrameAnimationTip : MonoBehaviour
{
    private tk2dSpriteAnimator _tk2dSpriteHint;
    private TweenPosition _tween;
    /// <summary>
    /// animationName为clip的名字，在对应的资源中
    /// </summary>
    /// <param name="animationName"></param>
    public void UpdateContent(string animationName)
    {
        // When no prefab is found for the name, the animator keeps its previous library and
        // nothing new plays.
        UnityEngine.Object go = Pool.GetPrefab(animationName);
        if (go != null)
        {
            _tk2dSpriteHint.Library = (go as GameObject).GetComponent<tk2dSpriteAnimation>();
            _tk2dSpriteHint.DefaultClipId = 0;
            _tk2dSpriteHint.Play();
        }
    }

    void Awake()
    {
        _InitReference();
    }
    void _InitReference()
    {
        _tk2dSpriteHint = UIUtil.GetChildByName<tk2dSpriteAnimator>(gameObject, "animationHint");
        _tween = _tk2dSpriteHint.GetComponent<TweenPosition>();
        _tween.onFinished.Add(new EventDelegate(new EventDelegate.Callback(_DestroyMyself))); 
    }
    void _DestroyMyself()
    {
        Pool.Recycle(gameObject, false);
    }
}
