/*
 * Two serializable rows: CfgMergeExp holds openDay, closeDay, text and a UI address, and
 * CfgMergeExpRate pairs a min and max with a rate.
 */
using UnityEngine;

namespace Config
{
	[System.Serializable]
	public class CfgMergeExp {
		public int id;
		public string name;
		public int  openDay;
		public int  closeDay;
		public string desc;
		public string detail;
		public OperateUiLocation address;
	}

	[System.Serializable]
	public class CfgMergeExpRate {
		public int min;
		public int max;
		public int rate;
	}
}
