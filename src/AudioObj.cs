/*
 * Plays a named sound on one pooled AudioSource. setInfo first looks the clip up in MusicManager's
 * cache; otherwise it starts PlayMusic. PlayMusic loads a shared sound asset bundle once into the
 * static mAudioList and registers the clip with MusicManager. Timed playback runs delayDelete,
 * which holds the static count up for the clip's length, runs the optional callback, then calls
 * MusicManager.instance.ResAudioObject(this).
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
public class AudioObj : MonoBehaviour
{
    public AudioSource fAudioSource;
    /// <summary>
    /// Shared by every instance: raised when delayDelete starts and lowered when it ends. PlayMusic
    /// also lowers it when it swaps the clip on a source that is still playing.
    /// </summary>
    public static int count = 0;
    public static bool isSkillMusicPause()
    {
        return count >= 10;
    }
    public static bool isMaxMusicCount()
    {
        return count >= 20;
    }
    public float GetTime()
    {
        if (fAudioSource)
        {
            return fAudioSource.time;
        }
        return 0;
    }
    public void SetTime(float times)
    {
        if (fAudioSource)
        {
            fAudioSource.time = times;
        }
    }
    public void setMusicVolume(float vo)
    {
        if (fAudioSource)
        {
            fAudioSource.volume = vo;
        }
    }

    private float mEndVolume;
    private Action _musicOverAction;
    public static Dictionary<string, AudioClip> mAudioList = new Dictionary<string, AudioClip>();
    public static bool mIsInit = false;

    /// <summary>
    /// A timeDp of 0 loops with no release. Any other value only selects timed mode, since it is
    /// replaced by the clip length: timeDp 1 with a 2.5 s clip waits 2.5 s. A cached name whose
    /// clip is null hands the object back at once.
    /// </summary>
    public void setInfo(string name, float timeDp, Action callBack = null)
    {
        AudioClip ac = null;
        fAudioSource.playOnAwake = true;
        fAudioSource.loop = timeDp == 0;
        _musicOverAction = callBack;
        if (MusicManager.instance.AudioSourcesList.ContainsKey(name))
        {
            ac = MusicManager.instance.AudioSourcesList[name];
            fAudioSource.gameObject.SetActive(true);
            fAudioSource.clip = ac;
            if (ac != null)
            {
                fAudioSource.Play();
                if (timeDp != 0)
                {
                    timeDp = ac.length;
                    StartCoroutine(delayDelete(timeDp));
                }
            }
            else
            {
                MusicManager.instance.ResAudioObject(this);
            }
        }
        else
        {
            StartCoroutine(PlayMusic(ac, name, timeDp));
        }
    }
    IEnumerator PlayMusic(AudioClip ac, string name, float timeDp)
    {
        AssetBundle aas = null;
        // mIsInit is set before the yield, so calls arriving during the download skip loading,
        // find mAudioList still empty, get a null clip and hand their object back. A failed bundle
        // clears the flag so a later call can retry.
        if (mAudioList.Count == 0 && !mIsInit)
        {
            mIsInit = true;
            WWW w = new WWW(GameConfig.DATA_PATH_EX + "Sound/Sound.unity3d");
            yield return w;
            aas = w.assetBundle;
            if (aas == null)
            {
                mIsInit = false;
            }
        }
        if (aas != null && mAudioList.Count == 0)
        {
            UnityEngine.Object[] allMusic = aas.LoadAll();
            for (int i = 0; i < allMusic.Length; i++)
            {
                mAudioList[allMusic[i].name] = allMusic[i] as AudioClip;
            }
            // Unload(false) frees the bundle but leaves the clips already stored in mAudioList
            // usable.
            aas.Unload(false);
        }
        if (mAudioList.ContainsKey(name))
        {
            ac = mAudioList[name];
        }
        if (fAudioSource.isPlaying)
        {
            count--;
        }
        fAudioSource.clip = ac;
        if (ac != null)
        {
            MusicManager.instance.addClip(name, ac);
            fAudioSource.Play();
            if (timeDp != 0)
            {
                timeDp = ac.length;
                StartCoroutine(delayDelete(timeDp));
            }
        }
        else
        {
            MusicManager.instance.ResAudioObject(this);
        }
    }
    IEnumerator delayDelete(float timeDp)
    {
        count++;
        yield return new WaitForSeconds(timeDp);
        // The callback runs only when it has a target whose ToString is not the text "null", which
        // is how a destroyed Unity object prints. The object is handed back either way.
        if (_musicOverAction != null && _musicOverAction.Target != null && !"null".Equals(_musicOverAction.Target.ToString()))
        {
            _musicOverAction();
        }
        MusicManager.instance.ResAudioObject(this);
        count--;
        yield return 0;
    }
}
