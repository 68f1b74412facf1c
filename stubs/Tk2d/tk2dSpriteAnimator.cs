// Stand-in for the tk2d (2D Toolkit) plugin: plays a clip of its library over the engine's frames.
// Each Update moves the clip time on by deltaTime * fps; every frame reached is shown on the
// object's sprite and, when marked, raises AnimationEventTriggered. A Loop clip wraps round; a Once
// clip stops on its last frame and raises AnimationCompleted.
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimation Library;
    public int DefaultClipId;
    public bool playAutomatically;

    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    private tk2dSpriteAnimationClip currentClip;
    private int currentFrame;
    private float clipTime;     // in frames since the clip started
    private int reachedFrame;   // frames since the start that have been shown (not wrapped)
    private bool playing;
    private tk2dBaseSprite sprite;

    public tk2dSpriteAnimationClip DefaultClip
    {
        get { return GetClipById(DefaultClipId); }
    }

    public tk2dSpriteAnimationClip CurrentClip
    {
        get { return currentClip; }
    }

    public int CurrentFrame
    {
        get { return currentFrame; }
    }

    public tk2dBaseSprite Sprite
    {
        get
        {
            if (sprite == null) sprite = GetComponent<tk2dBaseSprite>();
            return sprite;
        }
    }

    public bool IsPlaying(string name)
    {
        return playing && currentClip != null && currentClip.name == name;
    }

    public tk2dSpriteAnimationClip GetClipById(int id)
    {
        return Library != null ? Library.GetClipById(id) : null;
    }

    public int GetClipIdByName(string name)
    {
        return Library != null ? Library.GetClipIdByName(name) : -1;
    }

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        return Library != null ? Library.GetClipByName(name) : null;
    }

    /// <summary>Plays the current clip again from its start, or the default clip when none was played.</summary>
    public void Play()
    {
        if (currentClip == null) currentClip = DefaultClip;
        Play(currentClip);
    }

    public void Play(string name)
    {
        Play(GetClipByName(name));
    }

    public void Play(tk2dSpriteAnimationClip clip)
    {
        PlayFromFrame(clip, 0);
    }

    public void PlayFromFrame(int frame)
    {
        if (currentClip == null) currentClip = DefaultClip;
        PlayFromFrame(currentClip, frame);
    }

    public void Stop()
    {
        playing = false;
    }

    public void StopAndResetFrame()
    {
        if (currentClip == null) return;
        playing = false;
        SetFrame(0);
    }

    /// <summary>Shows the given frame of the current (else the default) clip; playing goes on from there.</summary>
    public void SetFrame(int frame)
    {
        if (currentClip == null) currentClip = DefaultClip;
        if (currentClip == null || currentClip.frames.Length == 0) return;
        frame %= currentClip.frames.Length;
        clipTime = frame;
        reachedFrame = frame;
        ShowFrame(frame);
    }

    private void PlayFromFrame(tk2dSpriteAnimationClip clip, int frame)
    {
        if (clip == null) return;
        currentClip = clip;
        if (clip.frames.Length == 0)
        {
            playing = false;
            return;
        }
        frame = Mathf.Clamp(frame, 0, clip.frames.Length - 1);
        playing = true;
        clipTime = frame;
        reachedFrame = frame;
        ShowFrame(frame);
        FireFrameEvent(frame);
    }

    private void Start()
    {
        if (playAutomatically) Play(DefaultClip);
    }

    private void Update()
    {
        if (!playing || currentClip == null || currentClip.frames.Length == 0) return;
        tk2dSpriteAnimationClip clip = currentClip;
        int count = clip.frames.Length;
        clipTime += Time.deltaTime * clip.fps;
        int target = (int)clipTime;
        while (reachedFrame < target)
        {
            reachedFrame++;
            if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && reachedFrame >= count)
            {
                playing = false;
                ShowFrame(count - 1);
                if (AnimationCompleted != null) AnimationCompleted(this, clip);
                return;
            }
            int frame = reachedFrame % count;
            ShowFrame(frame);
            FireFrameEvent(frame);
            // A callback may have stopped this animator or started another clip.
            if (!playing || currentClip != clip) return;
        }
    }

    private void ShowFrame(int frame)
    {
        currentFrame = frame;
        tk2dSpriteAnimationFrame f = currentClip.frames[frame];
        if (f != null && f.spriteCollection != null && Sprite != null)
            Sprite.SetSprite(f.spriteCollection, f.spriteId);
    }

    private void FireFrameEvent(int frame)
    {
        tk2dSpriteAnimationFrame f = currentClip.frames[frame];
        if (f != null && f.triggerEvent && AnimationEventTriggered != null)
            AnimationEventTriggered(this, currentClip, frame);
    }
}
