/*
 * Carries an event's name and context, plus the int properties, string properties and goods ids
 * gathered for it through the add methods. The getters return the live sets, so a caller that
 * edits one changes this object's state. isNotify is a plain flag that this class never reads or
 * sets.
 */
using System;
using System.Collections.Generic;

public class GameEventNeedNotify
{
    private object eventContext;
    private String eventName;
    
    /// <summary>
    /// All three sets stay null until their add method first runs, so a getter returns null rather
    /// than an empty set when nothing of that kind was added; a repeated add keeps one entry.
    /// </summary>
    private HashSet<PlayerProperty.IntPropertyUpdateType> intPropList;
    private HashSet<PlayerProperty.StringPropertyUpdateType> strPropList;
    private HashSet<long> goodsIdList;

    public bool isNotify = false;

    public GameEventNeedNotify(object context,String eventName)
    {
        this.eventContext = context;
        this.eventName = eventName;
    }

    public object EventContext
    {
        get
        {
            return this.eventContext;
        }
    }
    public string EventName
    {
        get
        {
            return eventName;
        }
    }

    public HashSet<PlayerProperty.IntPropertyUpdateType> IntPropList
    {
        get
        {
            return intPropList;
        }
    }

    public HashSet<PlayerProperty.StringPropertyUpdateType> StrPropList
    {
        get
        {
            return strPropList;
        }
    }

    public HashSet<long> GoodsIdList
    {
        get
        {
            return goodsIdList;
        }
    }

    public void addIntProp(PlayerProperty.IntPropertyUpdateType prop)
    {
        if (null == intPropList)
        {
            intPropList = new HashSet<PlayerProperty.IntPropertyUpdateType>();
        }
        intPropList.Add(prop);
    }

    public void addStringProp(PlayerProperty.StringPropertyUpdateType prop)
    {
        if (null == strPropList)
        {
            strPropList = new HashSet<PlayerProperty.StringPropertyUpdateType>();
        }
        strPropList.Add(prop);
    }

    public void addGoodsId(long goodsId)
    {
        if (null == goodsIdList)
        {
            goodsIdList = new HashSet<long>();
        }
        goodsIdList.Add(goodsId);
    }


}
