/*
 * Keeps the Android version string and device name in PlayerPrefs and reads or writes the stored
 * string on each access; a missing key reads as an empty string.
 */
using UnityEngine;

public class DeviceData
{
    public string AndroidVersion
    {
        get
        {
            return PlayerPrefs.GetString("AndroidVersion");
        }
        set
        {
            PlayerPrefs.SetString("AndroidVersion", value);
        }
    }

    public string DeviceName
    {
        get
        {
            return PlayerPrefs.GetString("DeviceName");
        }
        set
        {
            PlayerPrefs.SetString("DeviceName", value);
        }
    }
}
