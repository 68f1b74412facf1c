using UnityEngine;

/// <summary>
/// Asks the device for its free memory (KB) and hands it to MemoryWathcher.
/// </summary>
public class SdkMemoryWather : SDKInterface<SdkMemoryWather>
{
    public void Init()
    {
        CallAPI("Init", name);
    }

    public void getMemory()
    {
        MemoryWathcher.memory = CallAPI<long>("getMemory");
    }

    protected override string GetJavaClass()
    {
        return "com.zalmerio.common.SdkMemoryWather";
    }
}
