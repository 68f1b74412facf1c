/*
 * Defines a ScriptableObject table whose list holds serializable skill rows, each a flat set of
 * integer fields with no methods or checks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	public class DataGroupSkillDetailTbl : ScriptableObject 
	{
		public List<DataGroupSkillDetail> data;
	}
	
	[System.Serializable]
	public class DataGroupSkillDetail
	{
		public int career ;
		public int skillId ;
		public int mainSkillId ;
		public int skillGroup ;
		public int nextSkill ;
		public int openLevel ;
		public int nextSkillEffectTime ;
		public int isFullScene ;
		
	}
}
