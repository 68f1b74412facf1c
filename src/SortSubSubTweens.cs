/*
 * One sub-button of SortSubBT: setInfo stores its data and callback and writes the text to both
 * labels, and ClickBT passes the stored data to the callback when one was given.
 */
using UnityEngine;
using System;
public class SortSubSubTweens : MonoBehaviour
{
    public UILabel nLab;

    public UILabel nLabEx;

    public object eventObject
    {
        get { return mEventObject; }
    }

    private Action<object> nBtEvent;
    private object mEventObject;


    public void ClickBT()
    {
        if (nBtEvent != null)
        {
            nBtEvent(mEventObject);
        }
    }
    public void setInfo(string lab,object even,Action<object> atc = null)
    {
        mEventObject = even;
        nBtEvent = atc;
        nLab.text = lab;
        nLabEx.text = lab; 
    }
}
