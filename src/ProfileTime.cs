/*
 * Keeps the latest DateTime.Now tick count per key in a static dictionary, with "global" as the
 * default key. Begin and End both overwrite that key, and GetLastTick returns 0 for a key that was
 * never set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ProfileTime
{
	private const string GLOBAL = "global";
	private static Dictionary<string,long> lastTicks = new Dictionary<string,long>();

	public static void Begin(string obj = ProfileTime.GLOBAL)
	{
		SetLastTick(obj,DateTime.Now.Ticks);
	}

	public static void End(string msg, string obj = ProfileTime.GLOBAL)
	{

		long curTick = DateTime.Now.Ticks;

		SetLastTick(obj,curTick);
	}
	
	private static void SetLastTick(string obj,long ticks)
	{
		lastTicks[obj] = ticks;
	}
	
	private static long GetLastTick(string obj)
	{
		long lastTick;
		if(lastTicks.TryGetValue(obj,out lastTick))
		{
			return lastTick;  
		}
		else
			return 0;
	}
}
