/*
 * Serializable chapter record with an integer isOpen and several resource, title, icon and
 * description strings.
 */
using System;

namespace Config
{
	[Serializable]
	public class CfgPlayerCardChapter 
	{
		public int chapterId;
		public string chapterDesc;
		public int isOpen;
		public string resourceId;
		public string TitleResourceId;
		public string chapterIcon;
	}
}
