/*
 * Unity asset of challenge reward rows. Each row pairs a min and max with separate lose and win
 * reward lists, and every reward entry carries type, num and isBind.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    [System.Serializable]
    public class ClashChallengeReward
    {
        public int min;
        public int max;
        public List<ClashChallengeTypeNumIsBind> lose;
        public List<ClashChallengeTypeNumIsBind> win;
    }

    public class ClashChallengeRewardDataTbl : ScriptableObject
    {
        public List<ClashChallengeReward> data;
    }

    [System.Serializable]
    public class ClashChallengeTypeNumIsBind
    {
        public int type;
        public int num;
        public int isBind;
    }
}
