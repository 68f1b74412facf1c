/*
 * Polls the SDK for free memory and answers whether enough is left, unless the engine is set to
 * ignore memory.
 */
using System;
using UnityEngine;

public class MemoryWathcher : MonoBehaviour
{
    private const int needSurMemory = 102400;
    public static long memory;
    public static bool isLowMemory = false;
    private int index = 0;
    private long memoryInteverTime = 10;
    private int maxIndexIntever = 100;
    private long lastGetMemoryTime = 0;
    private static bool isIgnoreMemory = false;
    void Start()
    {
        isIgnoreMemory = (PrireLin.ZALMERIOBaseEngine.instance as Engine).isIgnoreMemory;
    }
    void Update()
    {
        // index runs from 0 to 100, so the check fires every 101 Updates. The SDK is then asked at
        // most once per 10 seconds, since Ticks divided by 10000000 gives seconds.
        if (index++ >= maxIndexIntever)
        {
            getSurplusMemoryFromSdk();
            index = 0;
        }
    }

    void getSurplusMemoryFromSdk()
    {
        long current = DateTime.Now.Ticks / 10000000;
        if (current - lastGetMemoryTime >= memoryInteverTime)
        {
            ManagerTemplate<SDKManager>.instance.getSurplusMemory();
            lastGetMemoryTime = current;
        }
    }

    public static bool isEngoughMemory()
    {
        if (isIgnoreMemory)
            return true;
        return memory >= needSurMemory;
    }
}
