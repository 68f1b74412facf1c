/*
 * Fetches server lists through ProtocolManager and keeps every known server in a dictionary keyed
 * by server_id. Init registers the three response handlers, then requests the test-area and
 * best-area lists and the main list, which carries the saved recent server IDs. The first
 * main-list response unregisters its handler, resets the loaded-page record, merges the servers
 * and fires GetResourceSuc. Later pages are requested through OnPageServerListReq and merge into
 * the same dictionary. Lookups, the default-server choice and the version checks read that
 * dictionary and the test-area list.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;

public class ServerInfoManager
{
    #region 字段
    const int serverPageCount = 100;     //一页100条信息
    public const int pageCount = 10;         //默认进入，只显示10条服务器

    /// <summary>
    /// Set by the main-list response; GetStayOpenServerList reads only this list, not the merged
    /// dictionary.
    /// </summary>
    public ServerListResp serverListResp;
    public string platformnotice;
    /// <summary>
    /// Servers from the main list and from every page, keyed by server_id; a later copy of the same
    /// ID replaces the earlier one. The area lists are kept separately.
    /// </summary>
    private Dictionary<int, ServerInfo> _serverAllList = new Dictionary<int, ServerInfo>();
    private CenterAccountLoginResp _accountLoginInfo;
    /// <summary>
    /// Server-side page numbers already received, looked up by hasSerInfoPageBySerId.
    /// </summary>
    private Dictionary<int, bool> pageRequestStateDic = new Dictionary<int, bool>();

    /// <summary>
    /// Filled from the area response that matches the configured test area; getServerInfoById and
    /// GetServerInfoOfLately fall back to it.
    /// </summary>
    public ServerInfo[] testServerLit = null;
    public ServerInfo[] bestServerList = null;
    #endregion

    #region 属性

    public CenterAccountLoginResp accountLoginInfo
    {
        get
        {
            return _accountLoginInfo;
        }
        set
        {
            _accountLoginInfo = value;
        }
    }

    public string LoginAccountName
    {
        get
        {
            if (accountLoginInfo == null)
            {
                return null;
            }
            return accountLoginInfo.account;
        }
    }

    public string LoginAccountTicket
    {
        get
        {
            if (accountLoginInfo == null)
            {
                return null;
            }
            return accountLoginInfo.ticket;
        }
    }
    #endregion

    #region 构造函数
    public ServerInfoManager()
    {
        // The static initializer builds the one instance while _instance is still null; any later
        // construction throws.
        if (_instance != null)
        {
            throw new UnityException(
                "Error: Please use instance to get ServerInfoManager.");
        }
    }
    #endregion

    #region 单例子
    private static ServerInfoManager _instance = new ServerInfoManager();

    /// <summary>
    /// 通过该单例访问类
    /// </summary>
    public static ServerInfoManager instance
    {
        get { return _instance; }
    }
    #endregion

    public void Init()
    {
        // The listeners are added before any request below is sent.
        ProtocolManager.instance.AddProtocolListent(CommandCode.SERVER_LIST_RESP, new EventListener(_OnGetServerListResp));
        ProtocolManager.instance.AddProtocolListent(CommandCode.PAGE_SERVER_LIST_RESP, new EventListener(_OnPageServerListResp));
        ProtocolManager.instance.AddProtocolListent(CommandCode.AREA_SERVER_LIST_RESP, new EventListener(_OnAreaServerListResp));
        // A negative area ID from the config skips that request and leaves testServerLit or
        // bestServerList null.
        getSpecialServerList(ManagerTemplate<ConfigManager>.instance.GetTestServerAreaID());
        getSpecialServerList(ManagerTemplate<ConfigManager>.instance.GetBestServerAreaID());
        GetServerList();
    }

    private void getSpecialServerList(int areaId)
    {
        if (areaId >= 0)
        {
            NetProtocol.AreaServerListReq req = new NetProtocol.AreaServerListReq();
            req.area_id = areaId;
            ProtocolManager.instance.SendMessage(CommandCode.AREA_SERVER_LIST_REQ, req);
        }
    }
    /// <summary>
    /// 获取服务器列表
    /// </summary>
    private void GetServerList()
    {
        ServerListReq req = new ServerListReq();
        // Sends the IDs of the saved recent servers with the request; the history getter may load
        // them from StateStorage here.
        List<ServerInfo> ids = SettingManager.instance.accountData.serverHistoryList;
        req.server_ids = new int[ids.Count];
        if (ids != null && ids.Count > 0)
        {
            for (int i = 0; i < ids.Count;i++)
            {
                req.server_ids[i] = ids[i].server_id;
            }
        }

        req.platform = ManagerTemplate<ConfigManager>.instance.CurPlatformName;
        req.version = ManagerTemplate<ConfigManager>.instance.GetVersion();
        req.area_id = ManagerTemplate<ConfigManager>.instance.GetServerAreaID();
        ProtocolManager.instance.SendMessage(CommandCode.SERVER_LIST_REQ, req);
    }

    private void _OnAreaServerListResp(params object[] args)
    {
        // The response object arrives as the second argument. If the test and best area IDs are
        // equal, only testServerLit is filled.
        AreaServerListResp resp = args[1] as AreaServerListResp;
        if (resp.area_id == ManagerTemplate<ConfigManager>.instance.GetTestServerAreaID())
        {
            testServerLit = resp.server_list;
        }
        else if (resp.area_id == ManagerTemplate<ConfigManager>.instance.GetBestServerAreaID())
        {
            bestServerList = resp.server_list;
        }
    }
    /// <summary>
    /// 接收服务器列表消息
    /// </summary>
    /// <param name="args"></param>
    private void _OnGetServerListResp(params object[] args)
    {
        // Unregisters itself, so only one main-list response is handled per Init.
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.SERVER_LIST_RESP, new EventListener(_OnGetServerListResp));
        serverListResp = args[1] as ServerListResp;
        // Resets the loaded-page record, but _serverAllList keeps any entries from earlier loads.
        pageRequestStateDic = new Dictionary<int, bool>();
        insertSerInfoPageToAllList(serverListResp.server_list);
        pageRequestStateDic[serverListResp.page] = true;
        StateMachine.Instance.Event("GetResourceSuc");
    }


    public void InitServerList()
    {
        // When no server is known the notification is sent with null as its body.
        if (_serverAllList.Count == 0)
        {
            Facade.Instance.SendNotification("ACCOUNTLOGIN_SHOW_LAST_SERVER", null);
            return;
        }
        ServerInfo lastinfo = SettingManager.instance.accountData.lastServerInfo;
        // Looks the saved server up again in the current data so that the notification carries
        // fresh details; an ID that is no longer listed gives null and falls through to the
        // default choice.
        if (lastinfo != null && lastinfo.server_id != 0)
        {
            lastinfo = getServerInfoById(lastinfo.server_id);
        }
        if (lastinfo == null || lastinfo.server_id == 0)
        {
            lastinfo = GetServerInfoOfLately();
        }
        Facade.Instance.SendNotification("ACCOUNTLOGIN_SHOW_LAST_SERVER", lastinfo);
    }

    public void ShowServerList()
    {
        Facade.Instance.SendNotification("ACCOUNTLOGIN_SHOW_SERVER_LIST");
    }

    /// <summary>
    /// 请求某一页服务器信息
    /// </summary>
    /// <param name="page"></param>
    public void OnPageServerListReq(int page)
    {
        PageServerListReq req = new PageServerListReq();
        // Maps a UI page of pageCount (10) entries to a 1-based server page of serverPageCount
        // (100) entries: UI pages 0 to 9 ask for page 1, and page 25 gives 250/100+1 = 3.
        req.page = page * pageCount / serverPageCount + 1;
        req.platform = ManagerTemplate<ConfigManager>.instance.CurPlatformName;
        req.area_id = ManagerTemplate<ConfigManager>.instance.GetServerAreaID();
        ProtocolManager.instance.SendMessage(CommandCode.PAGE_SERVER_LIST_REQ, req);
    }

    private void _OnPageServerListResp(params object[] args)
    {
        PageServerListResp _resp = args[1] as PageServerListResp;
        insertSerInfoPageToAllList(_resp.server_list);
        // Records the page number the server reports, which is the number hasSerInfoPageBySerId
        // looks up.
        pageRequestStateDic[_resp.page] = true;
        Facade.Instance.SendNotification("SERVER_LIST_CHANGE_PAGE");
    }

    /// <summary>
    /// 通过服务器Id 查询服务器信息
    /// </summary>
    /// <param name="serverID"></param>
    /// <returns></returns>
    public ServerInfo getServerInfoById(int serverID)
    {
        // The merged list takes priority over the test list for the same ID; null when neither
        // list has it.
        if (_serverAllList.ContainsKey(serverID))
        {
            ServerInfo info = _serverAllList[serverID];
            return info;
        }
        if (testServerLit != null && testServerLit.Length > 0)
        {
            for (int i = 0; i < testServerLit.Length; i++)
            {
                ServerInfo info = testServerLit[i];
                if (info.server_id == serverID)
                {
                    return info;
                }
            }
        }
        return null;
    }

    public bool IsInTestServerList(int serverID)
    {
        if (testServerLit != null && testServerLit.Length > 0)
        {
            for (int i = 0; i < testServerLit.Length; i++)
            {
                ServerInfo info = testServerLit[i];
                if (info.server_id == serverID)
                {
                    return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// 将一页的服务器信息插入到所有已知服务器列表中
    /// </summary>

    public void insertSerInfoPageToAllList(ServerInfo[] infoList)
    {
        // infoList must not be null; null entries inside it are skipped.
        for (int i = 0; i < infoList.Length; i++) {
            ServerInfo _info = infoList[i];
            if (_info != null)
            {
                // Replace-or-add keeps one entry per server_id, always the newest copy.
                if (_serverAllList.ContainsKey(_info.server_id))
                {
                    _serverAllList[_info.server_id] = _info;
                }
                else
                {
                    _serverAllList.Add(_info.server_id, _info);
                }
            }
        }
    }


    public bool hasSerInfoPageBySerId(int serverId, int page)
    {
        if (!_serverAllList.ContainsKey(serverId))
            return false;
        // Uses the same page mapping as OnPageServerListReq and is true only when the server is
        // known and its page was received. Example: UI page 12 maps to server page 2.
        int realPamge = page * pageCount / serverPageCount + 1;
        return pageRequestStateDic.ContainsKey(realPamge);
    }

    public ServerInfo GetServerInfoOfLately()
    {
        // With exactly one known server, that server is returned whatever its status. Otherwise
        // the order is: a recommended (special_status 1) server not in status 5 from the merged
        // list, then from the test list, then any server not in status 5 from the merged list,
        // then from the test list, then null. "First" follows the dictionary's enumeration order.
        if (_serverAllList.Count == 1)
        {
            foreach (ServerInfo info in _serverAllList.Values) 
            {
                return info;
            }
        }
        else 
        {
            foreach (ServerInfo info in _serverAllList.Values)
            {
                if (info != null && info.status != 5 && info.special_status == 1)
                {  //推荐
                    return info;
                }
            }
        }
        if (testServerLit != null && testServerLit.Length > 0)
        {
            foreach (ServerInfo info in testServerLit)
            {
                if (info != null && info.status != 5 && info.special_status == 1)
                {  //推荐
                    return info;
                }
            }
        }
        foreach (ServerInfo info in _serverAllList.Values)
        {
            if (info != null && info.status != 5)
            {
                return info;
            }
        }
        if (testServerLit != null && testServerLit.Length > 0)
        {
            foreach (ServerInfo info in testServerLit)
            {
                if (info != null && info.status != 5)
                {
                    return info;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 返回停服的区服
    /// </summary>
    /// <returns></returns>
    public List<ServerInfo> GetStayOpenServerList()
    {
        // Walks the main-list response from its last entry backwards and collects up to three
        // servers in status 5, with the highest index first.
        List<ServerInfo> result = new List<ServerInfo>();
        if (serverListResp == null || serverListResp.server_list == null ||
            serverListResp.server_list.Length == 0)
        {
            return result;
        }
        for (int i = serverListResp.server_list.Length - 1; i >= 0; i--)
        {
            ServerInfo info = serverListResp.server_list[i];
            if (info != null && info.status == 5)
            {  //维护
                result.Add(info);
                if (result.Count == 3)
                {
                    break;
                }
            }
        }
        // When no server is in status 5, the list holds only the first entry, or stays empty if
        // that entry is null.
        if (result.Count == 0)
        {
            ServerInfo info0 = serverListResp.server_list[0];
            if (info0 != null)
            {
                result.Add(info0);
            }
        }
        return result;
    }

    /// <summary>
    /// 判断服务器板本是否匹配
    /// </summary>
    /// <param name="info">服务器信息</param>
    public bool IsVersionMatch(ServerInfo info)
    {
        if (info == null)
        {
            return false;
        }
        // An empty server version counts as a match. Example: client version v matches v and an
        // empty string, but not any other value.
        bool isMatched = true;
        string version = ManagerTemplate<ConfigManager>.instance.GetVersion();
        if (version != info.version && info.version != string.Empty)
        {
            isMatched = false;
        }
        return isMatched;
    }

    public bool CanEnterGame(ServerInfo info)
    {
        // Stricter than IsVersionMatch because an empty server version does not match; info must
        // not be null.
        string ver = ManagerTemplate<ConfigManager>.instance.GetVersion();
        string serverVer = info.version;
        return ver == serverVer;
    }
}
