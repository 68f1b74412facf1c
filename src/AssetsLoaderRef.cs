/*
 * Reference count for a loaded resource with a delayed release. When the count drops to zero,
 * reduce sets a deadline zeroExitTime seconds ahead, and isUnload turns true only once that
 * deadline passes while the count is still zero. increase clears the deadline. Example: reduce
 * reaches zero at second 100 with zeroExitTime 10, so isUnload is true from second 110.
 */
using System;
using PrireLin.Loader;
using UnityEngine;

public class AssetsLoaderRef
{
	public AssetsLoaderRef(string loaderId, int zeroExitTime=10)
	{
		this.zeroExitTime = zeroExitTime;
		this.loaderId = loaderId;
	}
	
	private string loaderId;
	private int refCount;
	
	public int RefCount
	{
		get{ return refCount; }
	}
	
	/// <summary>
	/// 减1缓存进入倒计时
	/// </summary>
	private int zeroExitTime;
	
	
	/// <summary>
	/// 卸载时间
	/// </summary>
	private int unloadTime;
	

		/// <summary>
	/// 增1，并清除掉倒计时
	/// </summary>
	/// <returns></returns>
	public int increase()
	{
		this.refCount++;
		this.unloadTime = 0;
		return this.refCount;
	}
	
	
	/// <summary>
	/// 减1，为零时进入倒计时
	/// </summary>
	/// <returns></returns>
	public int reduce()
	{
		this.refCount--;
		// Extra reduce calls clamp the count at zero and restart the countdown.
		if(this.refCount <= 0)
		{
			this.refCount = 0;
			this.unloadTime = getCurTimeSec() + zeroExitTime;
		}

		return this.refCount;
	}
	
	
	public bool isUnload() 
	{
		bool isUnload = false;
		if (unloadTime != 0 && refCount == 0 && getCurTimeSec() >= unloadTime) {
         isUnload = true;
      }

		return isUnload;
	}

	private int getCurTimeSec () {
	   // DateTime ticks are 100 nanoseconds, so dividing by 10,000,000 gives whole seconds.
	   return (int)(DateTime.Now.Ticks / 10000000L);
	}
}
