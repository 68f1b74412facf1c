/*
 * Keeps a set of sprites tinted to match a button's enabled state: half-gray while disabled, white
 * while enabled. Start applies the current state, and Update polls the button and recolors only
 * when that state flips.
 */
using UnityEngine;
using System.Collections.Generic;

public class DisableColorChange : MonoBehaviour  {

    public List<UISprite> targetSprites;
    public UIImageButton btnTarget;
    private bool mBtnState;
    void Start()
    {
        mBtnState = btnTarget.isEnabled;
        if (mBtnState)
            ActiveChange();
        else
            DisableChange();
    }

    void Update()
    {
        bool btnState = btnTarget.isEnabled;
        // Comparing with the cached state avoids rewriting every sprite color on each frame.
        if (mBtnState != btnState)
        {
            mBtnState = btnState;
            if (mBtnState)
                ActiveChange();
            else
                DisableChange();
        }
    }
    
    public void DisableChange()
    {
        foreach (UISprite sprite in targetSprites)
        {
            sprite.color = new Color(0.5f, 0.5f, 0.5f);
        }
    }


    public void ActiveChange()
    {
        foreach (UISprite sprite in targetSprites)
        {
            sprite.color = new Color(1f, 1f, 1f);
        }
    }

}
