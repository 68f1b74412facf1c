/*
 * Serializable record that pairs a cur string with an integer num.
 */
using System;

namespace Config
{
	[Serializable]
	public class CollectCurNum
	{
		public string cur;
		public int num;
		}
}
