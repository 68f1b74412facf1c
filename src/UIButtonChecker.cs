/*
 * Keeps a label's gradient in step with a button's enabled state. Start applies it once, and
 * Update re-applies it only on frames where isEnabled differs from the cached value. btnCheck is
 * read without a null check, so it must be assigned.
 */
using UnityEngine;

public class UIButtonChecker : MonoBehaviour
{
    public UIButton btnCheck;
    public UILabel txtButtonTitle;

    bool mButtonStatus = false;

    void Start()
    {
        mButtonStatus = btnCheck.isEnabled;
        if (txtButtonTitle != null)
        {
            if (mButtonStatus)
            {
                txtButtonTitle.applyGradient = true;
            }
            else
            {
                txtButtonTitle.applyGradient = false;
            }
        }
    }

    void Update()
    {
        if (mButtonStatus != btnCheck.isEnabled)
        {
            mButtonStatus = btnCheck.isEnabled;
            if (txtButtonTitle != null)
            {
                if (mButtonStatus)
                {
                    txtButtonTitle.applyGradient = true;
                }
                else
                {
                    txtButtonTitle.applyGradient = false;
                }
            }
        }
    }
}
