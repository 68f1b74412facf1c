/*
 * Serializable record of seven integer fields keyed by career, which cover movement, two icons and
 * body size.
 */
using System;

namespace Config
{
	[Serializable]
	public class CfgCareer
	{
						public int career;
		public int moveFms;
		public int moveSpeed;
		public int boyIcon;
		public int girlIcon;
		public int bodyHeight;
		public int bodyWidth;
		}
}
