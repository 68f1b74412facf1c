/*
 * Keeps a reusable set of property rows under an NGUI grid, keyed by title, and can slide all of
 * them in from the side. AddProperty and AddCompareProperty create a row from propertyTemplate the
 * first time a title is seen. After that they reactivate and refill the same row, so
 * HideAllProperty followed by new Add calls reuses rows rather than creating more.
 * TweenPositionEffect moves the rows to the TransparentFX layer and enables the component. Update
 * then waits until grid.enabled is false, starts one position tween per row, and counts
 * completions through OnFinish, which calls the finish callback once every tween is done.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PropertyContainer : MonoBehaviour
{
    public UIGrid grid;
    public GameObject propertyTemplate;
    public List<GameObject> progolist = new List<GameObject>();

    /// <summary>
    /// Maps a title to its row; progolist holds the same rows in creation order and is what the
    /// hide, layer and tween loops walk.
    /// </summary>
    private Dictionary<string, PropertyUnit> propertydic = new Dictionary<string, PropertyUnit>();
    
    public void HideAllProperty()
    {
        foreach(GameObject go in progolist)
        {
            go.SetActive(false);
        }
    }

    public void AddProperty(string title, string value)
    {
        if (!propertydic.ContainsKey(title))
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, propertyTemplate);
            progolist.Add(go);
            PropertyUnit pu = go.GetComponent<PropertyUnit>();
            propertydic.Add(title, pu);
            pu.SetPropertyDirectly(title, value);
        }
        else
        {
            propertydic[title].gameObject.SetActive(true);
            propertydic[title].SetPropertyDirectly(title, value);
        }
        grid.Reposition();
    }

    public void AddCompareProperty(string title, string value, int compareResult, string comparevalue)
    {
        string spriteName = string.Empty;
        // A result of 1 gets the first arrow sprite and one color tag on the compare value; -1
        // gets the second arrow and another tag. Any other result leaves no sprite and the value
        // unchanged.
        switch (compareResult)
        {
            case 1:
                spriteName = "S_jiantou1";
                comparevalue = "[44fd6c]"+comparevalue;
                break;
            case -1:
                spriteName = "S_jiantou2";
                comparevalue = "[ff0000]"+comparevalue;
                break;
        }

        if (!propertydic.ContainsKey(title))
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, propertyTemplate);
            progolist.Add(go);
            PropertyUnit pu = go.GetComponent<PropertyUnit>();
            propertydic.Add(title, pu);
            pu.SetCompreProperty(title, value, spriteName, comparevalue);
        }
        else
        {
            propertydic[title].gameObject.SetActive(true);
            propertydic[title].SetCompreProperty(title, value, spriteName, comparevalue);
        }
        grid.Reposition();
    }


    public void TweenPositionEffect(Action finish)
    {
        // Rows stay on TransparentFX until Update starts their tween, then take this object's
        // layer again.
        int tpLayer = LayerMask.NameToLayer("TransparentFX");
        for (int i = 0; i < progolist.Count;i++ )
        {
            GameObject go = progolist[i].gameObject;
            go.layer = tpLayer;
        }
        grid.Reposition();
        // Update does the tweening on a later frame, after the grid has finished positioning the
        // rows.
        mIsWaitTweenPosition = true;
        mFinishCallBack = finish;
        enabled = true;
    }

    private int mIndexFinish;
    private bool mIsWaitTweenPosition;
    Action mFinishCallBack;
    /// <summary>
    /// Called once by each finished row tween and once more by Update itself; the callback fires
    /// only when the count reaches zero.
    /// </summary>
    public void OnFinish()
    {
        --mIndexFinish;
        if (mIndexFinish > 0)
        {
            return;
        }

        if (mFinishCallBack != null)
        {
            mFinishCallBack();
            mFinishCallBack = null;
        }
    }

    private void Update()
    {
        if (!mIsWaitTweenPosition)
        {
            enabled = false;
            return;
        }

        // Row positions are read as tween targets only after the grid has disabled itself, so they
        // are the repositioned ones.
        if (grid.enabled)
        {
            return;
        }

        // Rows start 500 units to the right when isLeftToRight is false and to the left when it is
        // true, then tween back to their grid position in 0.3 seconds.
        int moveFactor = !RolePropertyView.isLeftToRight ? 1 : -1;
        // The counter starts at 1, so tweens that end during the loop cannot bring it to zero; the
        // OnFinish call after the loop removes that extra count. With 3 rows: 1 + 3 = 4, and three
        // finishes plus the final call reach 0. With no rows the callback fires at once.
        mIndexFinish = 1;
        for (int i = 0; i < progolist.Count; i++)
        {
            GameObject go = progolist[i].gameObject;
            Vector3 toPostion = go.transform.localPosition;
            Vector3 fromPostion = toPostion + new Vector3(moveFactor * 500.0f, 0, 0);
            go.transform.localPosition = fromPostion;
            TweenPosition tweenPosition = TweenPosition.Begin(go, 0.3f, toPostion);
            go.layer = gameObject.layer;

            tweenPosition.AddOnFinished(OnFinish);
            ++mIndexFinish;
        }

        OnFinish();
        enabled = false;
        mIsWaitTweenPosition = false;
    }
}
