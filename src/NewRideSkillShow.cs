/*
 * One slot of the seven-slot mount skill carousel. SetInfo places the slot mX units right of a
 * start position per index, shrinks it by its distance from the centre and tints slots past the
 * middle black; ChangePos tweens it one index left. The start position is static and shared by
 * every slot. Slot 0 sets it, so slot 0 must receive SetInfo first.
 */
using UnityEngine;
using Config;
using System;

    public class NewRideSkillShow : MonoBehaviour 
    {
        public UISprite nSkillSpr;
        public TweenPosition nPos;
        public TweenScale nScale;
        private int mPosId = 0;
        private int mCount = 0;
        private static Vector3 mStarPos = new Vector3();
        DataMountSkill mDataMountSkill;
        private float mX = 150;
        private float mS = 0.25f;
        private float mA = 0.12f;

        //往左移动就 是后一个。坐标小的那种
        public void Clear()
        {
            nSkillSpr.spriteName = "xxxx";
        }
        public void SetInfo(int posId, int num, DataMountSkill dms)
        {
            // With 7 slots, 7 / 2 is 3, so slots 4 to 6 are black.
            if (posId > num/2)
            {
                nSkillSpr.color = Color.black;
            }
            else
            {
                nSkillSpr.color = Color.white;
            }
            mDataMountSkill = dms;
            mCount = num;
            mPosId = posId;
            if (posId == 0)
            {
                mStarPos = gameObject.transform.localPosition;
            }

            Vector3 v = mStarPos + new Vector3(mX * mPosId, 0, 0);
            gameObject.transform.localPosition = v;

            // x is the distance from the centre slot. With 7 slots, (7 + 1) / 2 - 1 = 3, so slot 3
            // has scale 1, slots 2 and 4 have 0.75, and slots 0 and 6 have 0.25.
            int x = Math.Abs((mCount + 1) / 2 - mPosId - 1);
            Vector3 v2 = new Vector3(1 - mS * x, 1 - mS * x, 1);
            nScale.gameObject.transform.localScale = v2;
            if (dms != null)
            {
                nSkillSpr.spriteName = dms.pannelResId;
            }
            else
            {
                nSkillSpr.spriteName = "xxxxxx";
            }
        }

        public void ChangePos()
        {
            --mPosId;
            bool isEnd = true;
            // Slot 0 wraps to the last index. Its tweens start at their targets, so it jumps there
            // instead of sliding across the row.
            if (mPosId < 0)
            {
                mPosId = mCount - 1;
                isEnd = false;
            }
            Vector3 v = mStarPos + new Vector3(mX * mPosId, 0, 0);
            nPos.from = nPos.gameObject.transform.localPosition;
            nPos.to = v;
           
            int x = Math.Abs((mCount + 1) / 2 - mPosId - 1);
            Vector3 v2 = new Vector3(1 - mS * x, 1 - mS * x, 1);

            nScale.from = nScale.gameObject.transform.localScale ;
            nScale.to = v2;

            if (!isEnd)
            {
                nPos.from = nPos.to;
                nScale.from = nScale.to;
            }
            nPos.ResetToBeginning();
            nScale.ResetToBeginning();

            nPos.PlayForward();
            nScale.PlayForward();

        }


    }
