/*
 * Keeps the music, sound, voice and zoom levels in fields mirrored to PlayerPrefs, plus an
 * auto-translate flag read straight from PlayerPrefs. The getters return the fields, so Init must
 * run first to load them. Each setter writes both PlayerPrefs and the field.
 */
using UnityEngine;
using PrireLin.Managers;

public class SoundSettingData
{
    private float musicValue;
    private float soundValue;
    private float voiceValue;
    private float zoomValue;

    public bool IsAutoTranslate
    {
        get
        {
            // Stored as 1 or 0; a missing key reads as false.
            return PlayerPrefs.GetInt("IsAutoTranslate") == 1;
        }
        set
        {
            PlayerPrefs.SetInt("IsAutoTranslate", value ? 1 : 0);
        }
    }

    public float MusicValue
    {
        get
        {
            return musicValue;
        }
        set
        {
            PlayerPrefs.SetFloat("MusicValue", value);
            musicValue = value;
        }
    }

    public float SoundValue
    {
        get
        {
            return soundValue;
        }
        set
        {
            PlayerPrefs.SetFloat("SoundValue", value);
            soundValue = value;
        }
    }

    public float VoiceValue
    {
        get
        {
            return voiceValue;
        }
        set
        {
            PlayerPrefs.SetFloat("VoiceValue", value);
            voiceValue = value;
        }
    }

    public float ZoomValue
    {
        get
        {
            return zoomValue;
        }
        set
        {
            PlayerPrefs.SetFloat("ZoomValue", value);
            zoomValue = value;
        }
    }

    public void Init()
    {
        // A missing MusicValue marks a first run: all four levels are set to 0.5 and saved, and
        // UPDATE_SOUND_SETTING is dispatched. Otherwise the saved values load into the fields and
        // no event is sent.
        if (!PlayerPrefs.HasKey("MusicValue"))
        {
            MusicValue = 0.5f;
            SoundValue = 0.5f;
            VoiceValue = 0.5f;
            ZoomValue = 0.5f;
            IsAutoTranslate = false;
            EventManager.instance.DispatchEvent(MusicManager.instance, "UPDATE_SOUND_SETTING");
        }
        else
        {
            musicValue = PlayerPrefs.GetFloat("MusicValue");
            soundValue = PlayerPrefs.GetFloat("SoundValue");
            voiceValue = PlayerPrefs.GetFloat("VoiceValue");
            zoomValue = PlayerPrefs.GetFloat("ZoomValue");
        }
    }
}
