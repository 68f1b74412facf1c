/*
 * Samples Unity's used heap size once a second from Start, converting bytes to whole megabytes by
 * integer division.
 */
using UnityEngine;

public class SystemAnalyze : MonoBehaviour {

	// Use this for initialization
	void Start () {
        InvokeRepeating("MemoryAnalyze", 0, 1.0f);
	}
	
	void MemoryAnalyze()
    {
        uint totalMem = UnityEngine.Profiler.usedHeapSize/(1024*1024); 
    }
}
