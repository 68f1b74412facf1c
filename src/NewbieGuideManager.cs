/*
 * Tracks which newbie guides and one-off records the server has marked finished, and opens the
 * guide panel when a guide's conditions hold. Guide configs are indexed by guideName in OnInit,
 * and each PLAYER_NEW_RECORD_DATA_RESP replaces the finished set as a whole. Starting a guide, or
 * querying the dungeon record, sends PLAYER_NEW_RECORD_REQ with flag 1 and adds the name to the
 * set at once, so repeated calls before the reply already see it as finished. When nIsGoto is
 * false, both paths are turned off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using Config;


public class NewbieGuideManager : ManagerTemplate<NewbieGuideManager>
{
    /// <summary>
    /// 所用的配置文件
    /// </summary>
    private GuideInfoTbl mGuideInfoTbl;


    /// <summary>
    /// 新手指引配置表数据
    /// </summary>
    private Dictionary<string, NewbieGuide> mNewGuideDataList = new Dictionary<string, NewbieGuide>();
    /// <summary>
    /// 新手指引记录
    /// </summary>
    private Dictionary<string, bool> mNewGuideOverList = new Dictionary<string, bool>();


    public bool nIsShow;

    /// <summary>
    /// When false, BeginNewbieGuide does nothing and getCurDungeonIsPass always reports true.
    /// </summary>
    public bool nIsGoto = true;

    protected override void OnInit()
    {
        //接受协议
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_NEW_RECORD_DATA_RESP, OnGetDatat);
        // Every scene-prepared event tries to start "HelloWorld". After the first time, its name
        // is in the finished set, so later scenes return early.
        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_PREPARED", LoadScene);//注册场景加载完成消息

        //读取数据
        mGuideInfoTbl = ConfigDataManage.getInstance().GuideInfoTbl;
        for ( int i = 0; i < mGuideInfoTbl.data.Count; ++i )
        {
            // When two config rows share a guideName, the first row is kept.
            if ( !mNewGuideDataList.ContainsKey(mGuideInfoTbl.data[i].guideName))
            {
                mNewGuideDataList.Add(mGuideInfoTbl.data[i].guideName, mGuideInfoTbl.data[i]);
            }
        }
    }

    protected override void OnDispose()
    {
        mNewGuideDataList.Clear();
        mNewGuideOverList.Clear();

        nIsShow = false;

        nIsGoto = true;

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_NEW_RECORD_DATA_RESP, OnGetDatat);
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_PREPARED", LoadScene);
    }
    
    private void LoadScene(params System.Object[] args)
    {
        // The automatic first guide is skipped when ConfigManager's platform check returns true.
        if(ConfigManager.instance.IsBaiduPlatform())
        {
            return;
        }

        BeginNewbieGuide("HelloWorld", null);
    }

    //判断当前副本是否能进去 
    public bool getCurDungeonIsPass()
    {
        if (ManagerTemplate<NewbieGuideManager>.instance.nIsGoto == false)//指引功能关闭
        {
            return true;
        }

        string name = "Dungeon_pass_ex";

        if (mNewGuideOverList.ContainsKey(name))
        {
            return true;
        }
        // The first call for this record sends it to the server, stores it locally and returns
        // false. Every later call finds the key above and returns true, until the set is rebuilt
        // from a server reply.
        PlayerNewRecordReq req = new PlayerNewRecordReq();
        req.flag = 1;
        req.indexString = name;
        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_NEW_RECORD_REQ, req);

        mNewGuideOverList[name] = true;
        return false;
    }

    /// <summary>
    /// 获取后台数据
    /// </summary>
    /// <param name="args"></param>
    private void OnGetDatat( params System.Object[] args )
    {
        // The payload is args[1]. A missing response or a missing list leaves the finished set as
        // it was.
        PlayerNewRecordDataResp resq = args[1] as PlayerNewRecordDataResp;
        if (resq == null || resq.list == null)
        {
            return;
        }

        // The server list replaces the whole set, which drops names added locally but not yet
        // returned by the server. Dictionary.Add throws if the list repeats an indexString.
        mNewGuideOverList.Clear();
        for ( int i = 0; i < resq.list.Length; ++i )
        {
            mNewGuideOverList.Add( resq.list[i].indexString, true );
        }
    }


    /// <summary>
    /// Returns the guide's first extra entry with a matching keyName. Returns null when the guide
    /// is null or nothing matches.
    /// </summary>
    private ExtraType getExtraType(NewbieGuide guid, string keyName)
    {
        if (guid != null)
        {
            for (int i = 0; i < guid.extra.Count; ++i)
            {
                if (guid.extra[i].keyName == keyName)
                {
                    return guid.extra[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same search as the keyName overload, but it matches on value instead.
    /// </summary>
    private ExtraType getExtraType( NewbieGuide guid, Int32 value )
    {
        if (guid != null)
        {
            for (int i = 0; i < guid.extra.Count; ++i)
            {
                if (guid.extra[i].value == value)
                {
                    return guid.extra[i];
                }
            }
        }
        return null;
    }



    public void ClickButton( GameObject ob )
    {
        NewbieGuidePanel panel = (NewbieGuidePanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/NewbieGuide/NewbieGuidePanel");
        // Does nothing when UIManager has no guide panel to return.
        if (panel)
        {
            panel.TouchButton(ob);
        }
    }

    public void BeginNewbieGuide(string name, GameObject obj)
    {
        if (nIsGoto == false)//指引功能关闭
        {
            return;
        }

        // "HelloWorld" may run without a config row. Its guide is then null, so both getExtraType
        // calls below return null and no prerequisite or Close step applies.
        if ( null == getNewGuideData(name) && name != "HelloWorld" )
        {
            return;
        }

        if ( mNewGuideOverList.ContainsKey(name) )
        {
            return;
        }
        NewbieGuide guide = getNewGuideData(name);
        // An extra entry with value 1000000 names a prerequisite through its keyName. The guide
        // starts only once that record is in the finished set.
        ExtraType et = getExtraType(guide, 1000000);
        if (et != null)
        {
            if (!mNewGuideOverList.ContainsKey(et.keyName))
            {
                return;
            }
        }
        // A "Close" entry makes UIManager refresh its panels before the guide panel opens.
        ExtraType close = getExtraType(guide, "Close");
        if (close != null)
        {
            ManagerTemplate<UIManager>.instance.UpdateUIPanel();
        }
        // The record is sent and marked before the panel opens, so the guide counts as seen even
        // if the panel cannot be fetched below.
        PlayerNewRecordReq req = new PlayerNewRecordReq();
        req.flag = 1;
        req.indexString = name;
        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_NEW_RECORD_REQ, req);

        mNewGuideOverList[name] = true;
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/NewbieGuide/NewbieGuidePanel", false, string.Empty, 0, null, 100, false);
        NewbieGuidePanel panel = (NewbieGuidePanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/NewbieGuide/NewbieGuidePanel");
        if (panel)
        {
            // The target object is handed to the panel first, and then the panel steps to this
            // guide by name.
            panel.setPlane(obj);
            panel.gotoNextGuid(name);
        }
    }

    /// <summary>
    /// 根据引导条件获取当前引导配置
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public NewbieGuide getNewGuideData(string name)
    {
        if (mNewGuideDataList.ContainsKey(name))
        {
            return mNewGuideDataList[name];
        }
        return null;
    }


    /// <summary>
    /// Parses comma-separated integers into a vector. Exactly two values give a Vector2, exactly
    /// three give a Vector3, and any other count gives null. For example, "3,4" stores 3 in the
    /// loop and 4 from the tail. For "1,2,3,4" the loop stores 1, 2 and 3 and ends with num at 3,
    /// so null is returned. int.Parse throws on a part that is not numeric.
    /// </summary>
    private object changeData( string str )
    {
        int i1 = 0;
        int i2 = 0;
        int num = 0;
        int[] num_array = new int[3];
        i1 = str.IndexOf(",", i2);
        while (i1 != -1)
        {
            if (LoopChecker.CheckBreaker("NewbieGuldeManager.changeData"))
                break;
            if (num >= num_array.Length)
                break;
            num_array[num++] = int.Parse(str.Substring(i2, i1 - i2));
            i2 = i1 + 1;
            i1 = str.IndexOf(",", i2);
        }

        if (num < num_array.Length)
        {
            num_array[num] = int.Parse(str.Substring(i2));
        }
        // num counts the commas consumed, up to three, so a value of 1 means two numbers were
        // read.
        if (num == 1)
        {
            return new Vector2(num_array[0], num_array[1]);
        }
        if (num == 2)
        {
            return new Vector3(num_array[0], num_array[1], num_array[2]);
        }
        return null;
    }
}
