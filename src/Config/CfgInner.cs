/*
 * Serializable record with lv, career and reqInnerValue integers, a CurTypeNum requirement and an
 * InnerAttr.
 */
using System;

namespace Config
{
	[Serializable]
	public class CfgInner
	{
						public int lv;
		public int career;
		public int reqInnerValue;
		public CurTypeNum reqCurs;
		public InnerAttr attr;
		}
}
