/*
 * A sort button with a scaling drop-down of sub-buttons. SetInfo stores the click callback and
 * labels, and AddSubBt clones the nSubBt template under the tweened object. Clicks on the main
 * button or any sub-button reach the same callback through ClickBt, carrying mEventObject or that
 * sub-button's data.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SortSubBT : MonoBehaviour {


    public UIButton nBt;
    public UIPlayTween nPlayTwen;
    public TweenScale nTweenScale;

    public UISprite icon;
    //子按钮
    private List<SortSubSubTweens> _nSubBTList = new List<SortSubSubTweens>();

    public List<SortSubSubTweens> nSubBTList
    {
        get { return _nSubBTList; }
        private set { _nSubBTList = value; }
    }
  
    private int mSunCount = -1;


    public SortSubSubTweens nSubBt = null;

    Action<object> btnEvent;

    public object mEventObject;

    public UILabel nTitleName;
    //文本特效
    public UILabel nTitleEx;

    public bool CurrentTweenState = false;

    /// <summary>
    /// Shared by every instance and only increases, so each SetInfo call hands out a new group
    /// number: the first call gets 50, the next 51.
    /// </summary>
    private static int tempIndex = 50;
    public void SetTween(bool forward)
    {
        nPlayTwen.Play(forward);
        CurrentTweenState = forward;
    }

    public void ClickMySelf() 
    {
        ClickBt(mEventObject);
    }

    public void ClickBt(object evne)
    {
        if (btnEvent != null)
        {
            btnEvent(evne);
        }
    }

    public void SetInfo(string name, object data, Action<object> enve,string iconName = "")
    {
        btnEvent = enve;

        // Both tweens get the same group, so nPlayTwen drives only this button's scale tween; the
        // counter advances once per call.
        nPlayTwen.tweenGroup = nTweenScale.tweenGroup = tempIndex;
        nTweenScale.tweenGroup = tempIndex++;

        mEventObject = data;
        nTitleName.text = name;
        nTitleEx.text = name;
        if (null != icon)
        {
            if (string.IsNullOrEmpty(iconName))
            {
                icon.gameObject.SetActive(false);
            }
            else
            {
                icon.gameObject.SetActive(true);
                icon.spriteName = iconName;
            }
        }
           
    }

    public List<SortSubSubTweens> FindSubTweens(Predicate<SortSubSubTweens>pred)
    {
        return nSubBTList.FindAll(pred);
    }


    public GameObject AddSubBt(string keyName, object data, float space = 60)
    {
        // The template stays where it is; clones stack below it, space units apart, the first at
        // the template's own position and the second 60 lower by default.
        GameObject temp = Instantiate(nSubBt.gameObject);
        temp.transform.parent = nTweenScale.gameObject.transform;
        Vector3 pos = nSubBt.gameObject.transform.localPosition + new Vector3(0, -(++mSunCount) * space,0);
        temp.transform.localPosition = pos;
        temp.transform.localScale = nSubBt.gameObject.transform.localScale;
        temp.SetActive(true);
        SortSubSubTweens subt = temp.GetComponent<SortSubSubTweens>();
        // Passing ClickBt rather than btnEvent means the callback is looked up at click time, so a
        // later SetInfo still reaches existing sub-buttons.
        subt.setInfo(keyName, data, ClickBt);
        nSubBTList.Add(subt);
        return temp;
    }

}
