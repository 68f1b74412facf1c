/*
 * Eager singleton that reads Unity's microphone device list once, at construction, and reports
 * whether any device was found.
 */
using UnityEngine;

public class MicroInputManager
{
    private string[] micArray = null;

    public MicroInputManager()
    {
        // The static initializer runs this while _instance is still null, so only later direct
        // constructions throw.
        if (_instance != null)
        {
            throw new UnityException("Error: Please use instance to get MicroInputManager.");
        }
        micArray = Microphone.devices;
        if (micArray.Length <= 0)
        {
            JZLog.Log("Microphone.devices is null", string.Empty);
        }
    }

    private static MicroInputManager _instance = new MicroInputManager();
    public static MicroInputManager instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Uses the device list captured at construction, so devices attached later are not seen.
    /// </summary>
    public bool CanMicroInput()
    {
        return micArray.Length > 0;
    }
}
