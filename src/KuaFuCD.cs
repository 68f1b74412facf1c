using UnityEngine;

/// <summary>
/// Cooldowns of the cross-server battle queue, kept across panels: the queue wait (PaiDui), the
/// queue button and the flee penalty (TaoPao). A cooldown is an end time on the real-time clock;
/// its Get returns the seconds left, negative once it is over.
/// </summary>
public class KuaFuCD
{
    private static KuaFuCD _instance;

    private float mPaiDuiEnd;
    private float mPaiDuiButtonEnd;
    private float mTaoPaoEnd;

    public static KuaFuCD Instance()
    {
        if (_instance == null)
        {
            _instance = new KuaFuCD();
        }
        return _instance;
    }

    private static float Now
    {
        get { return Time.realtimeSinceStartup; }
    }

    public void SetPaiDuiCD(float seconds)
    {
        mPaiDuiEnd = Now + seconds;
    }

    public float GetPaiDuiCD()
    {
        return mPaiDuiEnd - Now;
    }

    public void SetPaiDuiButtonCD(float seconds)
    {
        mPaiDuiButtonEnd = Now + seconds;
    }

    public float GetPaiDuiButtonCD()
    {
        return mPaiDuiButtonEnd - Now;
    }

    public void SetTaoPaoCD(float seconds)
    {
        mTaoPaoEnd = Now + seconds;
    }

    /// <summary>The server's flee cooldown: it only lengthens the one running, never shortens it.</summary>
    public void SetTaoPaoMaxCD(float seconds)
    {
        mTaoPaoEnd = Mathf.Max(mTaoPaoEnd, Now + seconds);
    }

    /// <summary>Ends every cooldown (the game is being cleared).</summary>
    public void reset()
    {
        mPaiDuiEnd = 0f;
        mPaiDuiButtonEnd = 0f;
        mTaoPaoEnd = 0f;
    }
}
