/*
 * Serializable rename cost row giving a gold amount and one TypeNum goods cost.
 */
using UnityEngine;

namespace Config
{
	[System.Serializable]
	public class CfgRename {
        public int id;
        public int gold;
        public TypeNum goods;
    }
}
