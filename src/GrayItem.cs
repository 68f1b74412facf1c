/*
 * Grays out a UI subtree and restores it later. playGray(true) hides the frame and finds every
 * label, sprite, button and texture below, inactive ones included. Each one that is not ignored is
 * wrapped in a ColorData that saves its state and grays it. playGray(false) shows the frame and
 * restores them all in order through playWhite.
 */
using UnityEngine;
using System.Collections.Generic;


public class GrayItem : MonoBehaviour
{
    [SerializeField] private  bool mIsGray = false;
    public UISprite frame;
    /// <summary>
    /// Saves one component's look so that it can be grayed and then put back. mType is 0 for a
    /// label, 1 for a sprite, 2 for a button and 3 for a texture, and it becomes -1 once the
    /// component is to be left untouched.
    /// </summary>
    public class ColorData
    {
        private int mType;
        private UILabel mLa = null;
        private UISprite mSp = null;
        private UIButton mBt = null;
        private UITexture mTex = null;
        private bool mIsEnter = false;
        public GameObject frame;
        private List<Color> mColor = new List<Color>();
        /// <summary>
        /// Casts to the type named by the code; any other code leaves every reference null, and
        /// ChangeColor then does nothing.
        /// </summary>
        public void setInfo(MonoBehaviour ty, int type)
        {
            mType = type;
            if (type == 0)
            {
                mLa = (UILabel)ty;
               
            }
            else if (type == 1)
            {
                mSp = (UISprite)ty;
            }
            else if (type == 2)
            {
                mBt = (UIButton)ty;
                
            }
            else if (type == 3)
            {
                mTex = (UITexture)ty;
            }

        } 
        /// <summary>
        /// With true, it saves the current color (or a button's enabled flag) and grays the
        /// component; with false, it restores what was saved. For a label, sprite or texture, a
        /// false call must follow a true call that stored a color, or mColor[0] is out of range.
        /// </summary>
        public void ChangeColor(bool isChange = true)
        {
            if (isChange)
            {
                mColor.Clear();
                if (mType == 0)
                {
                    // A label that is already gray, or a sprite or texture that is already black,
                    // is left as it is and marked -1 so that the later restore skips it.
                    if (mLa.color == Color.gray)
                    {
                        mType = -1;
                        return;
                    }
                    mColor.Add(mLa.color);
                    mLa.color = Color.gray;
                }
                else if (mType == 1)
                {
                    if (mSp.color == Color.black)
                    {
                        mType = -1;
                        return;
                    }
                    mColor.Add(mSp.color);
                    mSp.color = Color.gray;

                }
                else if (mType == 2)
                {
                    // Keeps the previous enabled flag, so restoring re-enables only a button that
                    // was enabled before.
                    mIsEnter = mBt.isEnabled;
                    mBt.isEnabled = false;

                }
                else if(mType == 3)
                {
                    if (mTex.color == Color.black)
                    {
                        mType = -1;
                        return;
                    }
                    mColor.Add(mTex.color);
                     mTex.color = Color.gray;
                }
            }
            else
            {
                if (mType == 0)
                {
                    mLa.color = mColor[0];
                }
                else if (mType == 1)
                {
                    mSp.color = mColor[0];
                }
                else if (mType == 2)
                {
                    mBt.isEnabled = mIsEnter;
                }
                else if(mType == 3)
                {
                    mTex.color = mColor[0];
                }

            }
        }

    }
    private List<ColorData> mColorData = new List<ColorData>();
    private List<UnityEngine.Object> mListIgnore = new List<UnityEngine.Object>();
    public void ListIgnoreAdd(GameObject target)
    {
        if (target == null)
            return;
        // Duplicates are kept, and List.Remove drops one entry at a time, so an object added twice
        // stays ignored after a single removal.
        mListIgnore.Add(target);
    }

    public void ListIgnoreRemvoe(GameObject target)
    {
        if (target == null)
            return;
        mListIgnore.Remove(target);
    }

    public bool IsGray()
    {
        return mIsGray;
    }


    public void playGray(bool isGray = true)
    {
        mIsGray = isGray;
        
        if (isGray)
        {

            if (frame != null)
            {
                frame.gameObject.SetActive(false);

            }
            // Restores any earlier graying first, so the colors saved next are the real ones
            // rather than gray.
            if (mColorData.Count > 0)
            {
                playWhite();
            }
            UILabel[] listLa = gameObject.GetComponentsInChildren<UILabel>(true);
            UISprite[] listSp = gameObject.GetComponentsInChildren<UISprite>(true);
            UIButton[] listBt = gameObject.GetComponentsInChildren<UIButton>(true);
            UITexture[] listTex = gameObject.GetComponentsInChildren<UITexture>(true);
            System.Action<MonoBehaviour[], int> action = (MonoBehaviour[] listty, int type) =>
            {
                ArrayUtils.ForEach(ref listty, (e) =>
                {
                    if (CheckIsIgnore(e.gameObject))
                        return;
                    ColorData tmpCD = new ColorData();
                    tmpCD.setInfo(e, type);
                    tmpCD.ChangeColor();
                    mColorData.Add(tmpCD);
                });
            };
            action(listLa, 0);
            action(listSp, 1);
            action(listBt, 2);
            action(listTex, 3);
        }
        else
        {
            if (frame != null)
            {
                frame.gameObject.SetActive(true);
            }
            playWhite();
        }
    }

    void playWhite()
    {
        for (int i = 0; i < mColorData.Count; i++)
        {
            mColorData[i].ChangeColor(false);
        }
        mColorData.Clear();
    }

    bool CheckIsIgnore(GameObject target)
    {
        if (target == null)
            return true;
        // Matches the exact GameObject only, so children of an ignored object are still grayed.
        var ret = ListUtils.Find(ref mListIgnore, (e) => { return e == target; });
        return ret != null;
    }
}
