/*
 * Sends login-progress reports and error reports as HTTP GET requests. Their query strings carry
 * game, version, device, platform, account and player details. One shared instance owns two
 * dictionaries; each report clears and refills its dictionary before sending, and the static entry
 * points forward to that instance. GET and httpGet both turn a dictionary into a query string and
 * create a WWW request. httpGet also runs a coroutine that waits for the response and invokes the
 * success or error callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class HttpUtil
{

    /// <summary>
    /// 构造函数串行化单件化
    /// </summary>
    public HttpUtil()
    {
        // The static initializer builds the first instance while _instance is still null, so that
        // construction succeeds; any later new HttpUtil() throws.
        if (_instance != null)
        {
            throw new UnityException("Error: Please use instance to get HttpUtil.");
        }
    }

    /// <summary>
    /// 单例类设计实现
    /// </summary>
    private static HttpUtil _instance = new HttpUtil();
    public static HttpUtil instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// 登陆步骤统计
    /// </summary>
    public static void MarkLoginProgress(string step, string desc = "")
    {
        instance.LoginProgressStatistics(step.ToString(), desc);
    }

    /// <summary>
    /// Sends only while the ConstValue.FIRST_LOGIN_STAT key is absent from PlayerPrefs; this method
    /// never sets that key.
    /// </summary>
    public static void markFirstLogin(string step, string desc = "")
    {
        if (PlayerPrefs.HasKey(ConstValue.FIRST_LOGIN_STAT))
        {
            return;
        }
        instance.LoginProgressStatistics(step.ToString(), desc);
    }

    /// <summary>
    /// Same as the string overload; the number is sent as its decimal text.
    /// </summary>
    public static void MarkLoginProgress(int step, string desc = "")
    {
        instance.LoginProgressStatistics(step.ToString(), desc);
    }

    /// <summary>
    /// Reused across calls and cleared at the start of each one, so every key is added once per
    /// report and Add never meets a duplicate.
    /// </summary>
    private Dictionary<string, string> loginStaDict = new Dictionary<string, string>();
    /// <param name="desc">自定义描述字段</param>
    public void LoginProgressStatistics(string step, string desc = "")
    {
        try
        {
            loginStaDict.Clear();

            string url = ConfigManager.instance.GetLoginProgressStatisticsURL();
            // With no URL configured, nothing is sent: the error is logged and the method returns.
            if (string.IsNullOrEmpty(url))
            {
                JZLog.LogError("LoginProgressStatistics: not found statistics URL!!!", string.Empty);
                return;
            }
            // step, game and version are always sent. Every later field is added only when
            // non-empty, or, for playerId, only when non-zero.
            loginStaDict.Add("step", step);

            loginStaDict.Add("game", ConfigManager.instance.GetValue("Game", "Url"));
            loginStaDict.Add("version", GameConfig.GameVersion);

            if (!string.IsNullOrEmpty(desc))
            {
                loginStaDict.Add("desc", desc);
            }

            string sid = SettingManager.instance.accountData.lastServerInfo.server_id.ToString();
            if (!string.IsNullOrEmpty(sid))
            {
                loginStaDict.Add("sid", sid);
            }

            string deviceId = SDKManager.instance.GetDeviceID();
            if (!string.IsNullOrEmpty(deviceId))
            {
                loginStaDict.Add("deviceId", deviceId);
            }

            string deviceName = SDKManager.instance.GetDeviceName();
            if (!string.IsNullOrEmpty(deviceName))
            {
                loginStaDict.Add("deviceName", deviceName);
            }

            string platform = ConfigManager.instance.CurPlatformName;
            if (!string.IsNullOrEmpty(platform))
            {
                loginStaDict.Add("platform", platform);
            }

            string account = SettingManager.instance.accountData.LocalAccount;
            if (!string.IsNullOrEmpty(account))
            {
                loginStaDict.Add("account", account);
            }


            string ticket = ServerInfoManager.instance.LoginAccountTicket;
            if (!string.IsNullOrEmpty(ticket))
            {
                loginStaDict.Add("ticket", ticket);
            }

            //PlayerManager有可能还未创建
            long playerId = PlayerManager.instance.GetPlayerID();
            // A player id of 0 is treated as no player yet, and the field is left out of the
            // query.
            if (playerId != 0)
            {
                loginStaDict.Add("playerId", playerId.ToString());
            }

            Get(url, loginStaDict);
        }
        catch (System.Exception e)
        {
            // Any exception while gathering fields, such as a manager not yet available, is logged
            // by its message and the report is dropped.
            JZLog.LogError("HTTPUtil Error:" + e.Message, string.Empty);
        }
    }

    /// <summary>
    /// 错误上报
    /// </summary>
    /// <param name="msg"></param>
    public static void ReportError(string msg)
    {
        instance.ErrorReport(msg);
    }

    /// <summary>
    /// Follows the same reuse pattern as loginStaDict and is used only by ErrorReport.
    /// </summary>
    private Dictionary<string, string> errorDict = new Dictionary<string, string>();
    public void ErrorReport(string msg)
    {
        try
        {
            errorDict.Clear();

            string url = ConfigManager.instance.ErrorReportURL;
            if (string.IsNullOrEmpty(url))
            {
                JZLog.LogError("ErrorReport: not found ErrorReport URL!!!", string.Empty);
                return;
            }

            errorDict.Add("msg", msg);

            errorDict.Add("game", ConfigManager.instance.GetValue("Game", "Url"));
            // The platform name and the version are joined with no separator.
            errorDict.Add("environment", Application.platform.ToString() + GameConfig.GameVersion);

            string deviceId = SDKManager.instance.GetDeviceID();
            if (!string.IsNullOrEmpty(deviceId))
            {
                errorDict.Add("deviceId", deviceId);
            }

            string deviceName = SDKManager.instance.GetDeviceName();
            if (!string.IsNullOrEmpty(deviceName))
            {
                errorDict.Add("deviceName", deviceName);
            }

            string platform = ConfigManager.instance.CurPlatformName;
            if (!string.IsNullOrEmpty(platform))
            {
                errorDict.Add("platform", platform);
            }

            // The account here comes from ServerInfoManager's login name, not from the local
            // account that login-progress reports use.
            string account = ServerInfoManager.instance.LoginAccountName;
            if (!string.IsNullOrEmpty(account))
            {
                errorDict.Add("account", account);
            }

            string ticket = ServerInfoManager.instance.LoginAccountTicket;
            if (!string.IsNullOrEmpty(ticket))
            {
                errorDict.Add("ticket", ticket);
            }

            //PlayerManager有可能还未创建
            long playerId = PlayerManager.instance.GetPlayerID();
            if (playerId != 0)
            {
                errorDict.Add("playerId", playerId.ToString());
            }

            Get(url, errorDict);
        }
        catch (System.Exception e)
        {
            JZLog.LogError("HTTPUtil Error:" + e.Message, string.Empty);
        }
    }

    public void Get(string url, Dictionary<string, string> values, System.Action CompCallBack = null, System.Action ErrorCallBack = null)
    {
        GET(url, values, CompCallBack, ErrorCallBack);
    }

    public void GET(string url, Dictionary<string, string> post, System.Action CompCallBack = null, System.Action ErrorCallBack = null)
    {
        string getUrl = url;

        // With a null or empty dictionary, the URL is used unchanged. Otherwise each pair becomes
        // key=value&, with values UTF-8 escaped and keys as given, and the last & is removed:
        // {step: 3, sid: 12} gives url?step=3&sid=12.
        if (post != null && post.Count > 0)
        {
            getUrl = url + "?";
            foreach (KeyValuePair<string, string> key in post)
            {
                getUrl += key.Key + "=" + WWW.EscapeURL(key.Value, Encoding.UTF8) + "&";
            }
            getUrl = getUrl.Remove(getUrl.Length - 1);
        }

        // Creating the WWW object starts the request.
        WWW data = new WWW(getUrl);


    }

    public static void httpGet(string url, Dictionary<string, string> post, System.Action<string> CompCallBack = null, System.Action ErrorCallBack = null)
    {
        string getUrl = url;

        if (post != null && post.Count > 0)
        {
            getUrl = url + "?";
            foreach (KeyValuePair<string, string> key in post)
            {
                getUrl += key.Key + "=" + WWW.EscapeURL(key.Value, Encoding.UTF8) + "&";
            }
            getUrl = getUrl.Remove(getUrl.Length - 1);
        }

        WWW data = new WWW(getUrl);
        // The request is awaited by a coroutine on PrireLin.ZALMERIOBaseEngine.instance, so that
        // object must exist when this is called.
        PrireLin.ZALMERIOBaseEngine.instance.StartCoroutine(WaitRequest(data, CompCallBack, ErrorCallBack));
    }

    private static System.Collections.IEnumerator WaitRequest(WWW data, System.Action<string> CompCallBack, System.Action ErrorCallBack)
    {
        // Yielding the WWW suspends the coroutine until the request finishes. A non-empty error
        // goes to the log and to ErrorCallBack; otherwise the body text goes to CompCallBack.
        // Either callback may be null.
        yield return data;

        if (!string.IsNullOrEmpty(data.error))//没有成功的
        {
            Debug.LogError(data.error);
            if (ErrorCallBack != null) ErrorCallBack();
        }
        else if (data.isDone)
        {
            if (CompCallBack != null) CompCallBack(data.text);
        }
    }
}
