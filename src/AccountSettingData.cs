/*
 * Keeps the recent-server list in memory and refills it from StateStorage under one key whenever
 * the cached list is empty, so the first read after startup loads the saved history. loginServer
 * and lastServerInfo both read through the serverHistoryList getter first. loginServer saves
 * through the setter, which writes the whole list back on every change. The other string settings
 * read and write PlayerPrefs directly on each access, except the password, which never leaves the
 * field.
 */
using UnityEngine;
using NetProtocol;
using System.Collections.Generic;

/// <summary>
/// Recent-server history (newest first, at most 2) persisted through StateStorage, plus login
/// strings kept in PlayerPrefs (the local password only in memory).
/// </summary>
public class AccountSettingData
{
    private List<ServerInfo> _serverHistoryList = new List<ServerInfo>();
    #region Method
    public void loginServer(ServerInfo lastInfo)
    {
        // Loads the saved history into the field before editing it; using the field directly would
        // miss entries saved in an earlier session.
        _serverHistoryList = serverHistoryList;
        // Logging in again to the server already at the front leaves both the list and its saved
        // copy untouched.
        if (_serverHistoryList.Count > 0 && _serverHistoryList[0].server_id == lastInfo.server_id)
        {
            return;
        }
        // Example: history [A,B] and a login to C gives [C,A,B], which is trimmed to [C,A]; a
        // login to B gives [B,A,B], trimmed to [B,A].
        _serverHistoryList.Insert(0,lastInfo);
        if (_serverHistoryList.Count > 2)
        {
            _serverHistoryList.RemoveAt(_serverHistoryList.Count - 1);
        }
        // Assigning through the property persists the list to StateStorage.
        serverHistoryList = _serverHistoryList;
    }

    public List<ServerInfo> serverHistoryList
    {
        get 
        {
            // An empty list also triggers a reload, so storage is read again on each get for as
            // long as nothing has been saved.
            if (_serverHistoryList == null || _serverHistoryList.Count == 0)
            {
                List<ServerInfo> _temp = StateStorage.LoadData<List<ServerInfo>>("serverInfoHistory");
                // If nothing is stored, the current list is kept, so callers get the empty list
                // rather than null unless null was assigned.
                if (_temp != null)
                {
                    _serverHistoryList = _temp;
                }
                return _serverHistoryList;
            }
            return _serverHistoryList;
        }
        set
        {
            _serverHistoryList = value;
            StateStorage.SaveData("serverInfoHistory", value);
        }
    }


    public ServerInfo lastServerInfo
    {
        get
        {
            _serverHistoryList = serverHistoryList;
            if (_serverHistoryList != null && _serverHistoryList.Count > 0)
            {
                return _serverHistoryList[0];
            }
            // With no history a new ServerInfo is returned instead of null; InitServerList treats
            // a server_id of 0 as no previous server.
            return new ServerInfo();
        }
    }

    public string ServerDistrict
    {
        get 
        {
            return PlayerPrefs.GetString("ServerDistrict");
        }
        set
        {
            PlayerPrefs.SetString("ServerDistrict", value);
        }
    }

    public string ServerVersion
    {
        get
        {
            return PlayerPrefs.GetString("ServerVersion");
        }
        set
        {
            PlayerPrefs.SetString("ServerVersion", value);
        }
    }

    public string LocalAccount
    {
        get
        {
            return PlayerPrefs.GetString("LocalAccount");
        }
        set
        {
            PlayerPrefs.SetString("LocalAccount", value);
        }
    }

    public string Tickets
    {
        get
        {
            return PlayerPrefs.GetString("Tickets");
        }
        set 
        {
            PlayerPrefs.SetString("Tickets", value);
        }
    }

    public string QuickLoginKey
    {
        get
        {
            return PlayerPrefs.GetString("QuickLoginKey");
        }
        set
        {
            PlayerPrefs.SetString("QuickLoginKey", value);
        }
    }

    /// <summary>
    /// Held only in memory: it starts empty in each new instance and is never written to
    /// PlayerPrefs.
    /// </summary>
    private string _localPW = string.Empty;
    public string LocalPW
    {
        get
        {
            return _localPW;
        }
        set
        {
            _localPW = value;
        }
    }
    #endregion
}
