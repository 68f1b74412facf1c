/*
 * Holds the single set of setting objects (account, UI, auto-attack, sound) plus login-session
 * state and prepares them in Init. Init seeds the two party auto-accept keys, loads or defaults
 * sound, initialises auto-attack only on first run, clears the potion ID, fetches and initialises
 * LocalDataManager, applies the pickup flags and subscribes to role creation, which rewrites the
 * auto-attack defaults. The quick-login methods read and write the quicklogindata record, matching
 * it by tempAccountName and server ID, so Init must run before them.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using System.Text;
using System;

public class SettingManager
{
    #region Fields

    public AccountSettingData accountData = new AccountSettingData();
    public UISettingData uisettingData = new UISettingData();
    public AutoAtkSettingData  autoAtkData = new AutoAtkSettingData();
    public SoundSettingData soundData = new SoundSettingData();
    /// <summary>
    /// Null until Init assigns it.
    /// </summary>
    public LocalDataManager localDataManger;
    public RoleSnapshot loginSnapShot;
    public bool isQuickLogin;
    /// <summary>
    /// 是选择服务器回退到的账号登录界面;
    /// </summary>
    public bool isBackSelectServer;
    /// <summary>
    /// Account name compared with quicklogindata by SaveLastAccount and LastServerRole.
    /// </summary>
    public string tempAccountName = string.Empty;
    public float loadingcurvalue;
    public bool isShowQuickRecoverTips = true;
    public bool isShowTeamDungeonChallengeHint = true;

    public const string SET_PARTY_AUTOACCEPTINVITE = "SET_PARTY_AUTOACCEPTINVITE";
    public const string SET_PARTY_AUTOACCEPTAPPLY = "SET_PARTY_AUTOACCEPTAPPLY";
    public const string SET_LOCAL_ACCOUNT = "SET_PARTY_AUTOACCEPTAPPLY";

    #endregion

    public SettingManager()
    {
        if (_instance != null)
        {
            throw new UnityException(
                "Error: Please use instance to get SettingManager.");
        }
    }

    /// <summary>
    /// The static initializer runs while _instance is still null, so the constructor's check passes
    /// only this one time.
    /// </summary>
    private static SettingManager _instance = new SettingManager();
    public static string _version = string.Empty; 
    public static string Version
    {
        get
        {
            // Reads PlayerPrefs only while the cached _version is empty and returns the cached
            // string after that.
            if (_version == string.Empty && PlayerPrefs.HasKey("version"))
            {
                _version = PlayerPrefs.GetString("version");
            }
            return _version;
        }
        set
        {
            PlayerPrefs.SetString("version", value);
        }
    }
    /// <summary>
    /// 通过该单例访问类
    /// </summary>
    public static SettingManager instance
    {
        get { return _instance; }
    }

    public void Init()
    {
        // Sets both party auto-accept flags to 1 only when they are absent, so saved choices are
        // left alone.
        if (!PlayerPrefs.HasKey(SET_PARTY_AUTOACCEPTINVITE))
        {
            PlayerPrefs.SetInt(SET_PARTY_AUTOACCEPTINVITE, 1);
        }
        if (!PlayerPrefs.HasKey(SET_PARTY_AUTOACCEPTAPPLY))
        {
            PlayerPrefs.SetInt(SET_PARTY_AUTOACCEPTAPPLY, 1);
        }
        soundData.Init();
        autoAtkData.CheckToInit();
        // Clears the stored potion ID on every Init.
        uisettingData.PotionID = 0;
        localDataManger = Pool.GetComponent<LocalDataManager>(PrireLin.ZALMERIOBaseEngine.instance);
        localDataManger.Init();
        autoAtkData.InitPickUp();
        // Removing the listener before adding it stops a repeated Init from registering
        // OnInitSetting twice.
        EventManager.instance.RemoveEventListener(EventManager.instance, "CREAT_ROLE_SUC", OnInitSetting);
        EventManager.instance.AddEventListener(EventManager.instance, "CREAT_ROLE_SUC", OnInitSetting);
    }

    private void OnInitSetting(params object[] args)
    {
        soundData.Init();
        // autoAtkData.Init overwrites the auto-attack settings with defaults, while soundData.Init
        // keeps any saved sound values.
        autoAtkData.Init();
    }

    #region Method

    public void SetLastLoginServer(ServerInfo info)
    {
        localDataManger.localdata.quicklogindata.server=info;
    }

    public void SetLastLoginRole(RoleSnapshot role)
    {
        localDataManger.localdata.quicklogindata.role = role;
    }


    public void SaveLastAccount()
    {
        // A different account replaces the record with a fresh one and drops the saved server and
        // role; the same account keeps them.
        if (localDataManger.localdata.quicklogindata.accountname != tempAccountName)
        {
            localDataManger.localdata.quicklogindata = new QuickLoginData();
            localDataManger.localdata.quicklogindata.accountname = tempAccountName;
        }
    }

    public RoleSnapshot LastServerRole(ServerInfo info)
    {
        // Loads the local data on demand before it is read.
        if (!instance.localDataManger.IsLoadedData)
        {
            instance.localDataManger.Load();
        }
        if (localDataManger.localdata.quicklogindata != null)
        {
            // The saved role is returned only when both the server and the account match. Example:
            // a role saved for server 7 under another account name gives null.
            if (
                localDataManger.localdata.quicklogindata.server != null &&localDataManger.localdata.quicklogindata.server.server_id == info.server_id &&
                localDataManger.localdata.quicklogindata.accountname == tempAccountName)
            {
                return localDataManger.localdata.quicklogindata.role;
            }
        }
        return null;
    }
    #endregion

}
