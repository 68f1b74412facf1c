using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Guard for loops that might not end: CheckBreaker(key) counts the passes of the loop named key
/// within one frame and answers true (break) once they exceed MaxLoops, logging it once.
/// </summary>
public class LoopChecker
{
    public const int MaxLoops = 10000;

    private static readonly Dictionary<string, int> _counts = new Dictionary<string, int>();
    private static readonly Dictionary<string, int> _frames = new Dictionary<string, int>();

    public static bool CheckBreaker(string key)
    {
        int frame = Time.frameCount;
        int last;
        if (!_frames.TryGetValue(key, out last) || last != frame)
        {
            _frames[key] = frame;
            _counts[key] = 0;
        }
        int count = _counts[key] + 1;
        _counts[key] = count;
        if (count == MaxLoops + 1)
        {
            Debug.LogError("LoopChecker: loop " + key + " passed " + MaxLoops + " times in one frame, breaking it");
        }
        return count > MaxLoops;
    }
}
