/*
 * Measures frames per second over updateInterval windows. After about 180 samples, it asks the
 * game to cut the rendering of surroundings when the average is low.
 */
using UnityEngine;

using PrireLin.Managers;

public class FPS :MonoBehaviour {

    private double lastInterval;
    private int frames = 0;
    private int playerCount;
    private double fps;
    public string pVersion;
    public float updateInterval = 1f;//间隔 
    public double currentFps
    {
        get
        {
            return fps;
        }
    }
    private int fpsLowTimes = 0;
    private double totalFps = 0;
    private double avgFps = 0;

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    private string GetVersion()
    {
        return pVersion;
    }
 
 
    void Update()
    {
        ++frames;
        // No measurement is attempted until at least 10 frames have been counted.
        if (frames < 10) return;
        float timeNow = Time.realtimeSinceStartup;
       
        if (timeNow > lastInterval + updateInterval)
        {
            // For example, 55 frames in 1.1 seconds gives 50.
            fps = frames / (timeNow - lastInterval);
            frames = 0;
            lastInterval = timeNow;

            // Samples are not collected while the player manager already reports either reduced
            // mode.
            if (ManagerTemplate<PlayerManager>.instance.IsHIddleAround ||
                ManagerTemplate<PlayerManager>.instance.IsFpsLow)
                return;
            totalFps += fps;
            if (++fpsLowTimes >= 3*60)
            {
                avgFps = totalFps / fpsLowTimes;
                // An average of 20 or less hides surroundings, and one below 24 stops their
                // rendering. At 24 or more, the totals keep growing and are re-averaged on every
                // later sample.
                if (avgFps <= 20)
                {
                    EventManager.instance.DispatchEvent("HIDDlE_AROUND", "HIDDlE_AROUND");
                    totalFps = 0;
                    fpsLowTimes = 0;
                }
                else if (avgFps < 24 )
                {
                    EventManager.instance.DispatchEvent("STOP_RENDER_AROUND", "STOP_RENDER_AROUND");
                    totalFps = 0;
                    fpsLowTimes = 0;
                }
            }
        }
    }
}
