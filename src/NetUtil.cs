/*
 * Resolves a host name or IP string to an address string and reports the outcome through
 * EventManager rather than directly from the DNS thread. GetIPByDns registers OnDnsComplete for
 * the "DnsComplete" event. It then either dispatches at once for a literal IP or starts an
 * asynchronous lookup whose Callback dispatches later. Each dispatch carries the caller's
 * callback, a code (Suc or Fail), and the address or the original url.
 */
using System.Net;
using PrireLin.Managers;
using System;


/// <summary>
/// 由于部分手机在dns解析时会妨碍直接连接到目标IP的tcp socket的建立
/// </summary>
public class NetUtil
{
    private class DNSParam
    {
        public Action<int, string> onComplete;
        public string url;
    }

    public const int Suc = 0;
    public const int Fail = 1;

    private static bool isResolving = false;
    private const string EVENT = "DnsComplete";


    public static void GetIPByDns(string url, Action<int, string> OnComplete)
    {
        try
        {
            // Added on every call; OnDnsComplete removes it after the first event it handles.
            EventManager.AddListener(EventManager.instance, EVENT, OnDnsComplete);
            IPAddress ip = null;
            if (IPAddress.TryParse(url, out ip))
            {
                EventManager.Dispatch(EventManager.instance, EVENT, OnComplete, Suc, url);
            }
            else
            {
                // -- 第一步进行域名解析
                DNSParam p = new DNSParam();
                p.onComplete = OnComplete;
                p.url = url;

                // Callback runs on a thread-pool thread once the lookup ends.
                Dns.BeginGetHostEntry(url, new AsyncCallback(Callback), p);
                isResolving = true;
            }
        }
        catch (Exception ex)
        {
            JZLog.LogError("GetIPByDns:" + ex.Message, String.Empty);
            EventManager.Dispatch(EventManager.instance, EVENT, OnComplete, Fail, url);
        }
    }

    private static void OnDnsComplete(params object[] args)
    {
        EventManager.RemoveListener(EventManager.instance, EVENT, OnDnsComplete);

        Action<int, string> handler = args[0] as Action<int, string>;
        if (handler != null)
        {
            // The arguments arrive as (callback, code, text), in the order the Dispatch calls pass
            // them.
            handler((int)args[1], (String)args[2]);
        }
    }

    private static void Callback(IAsyncResult result)
    {
        DNSParam p = result.AsyncState as DNSParam;
        JZLog.Log("NetUtil Callback1", String.Empty);
        // Starts as Fail with the original url, so an empty address list or an exception reports
        // the input unchanged.
        int code = Fail;
        string res = p.url;
        try
        {
            IPHostEntry entry = Dns.EndGetHostEntry(result);
            JZLog.Log("NetUtil Callback2", String.Empty);
            IPAddress[] ips = entry.AddressList;
            if (ips.Length > 0)
            {
                // Only the first address is used, whatever its address family.
                res = ips[0].ToString();
                code = Suc;
            }
            EventManager.Dispatch(EventManager.instance, EVENT, p.onComplete, code, res);
        }
        catch (Exception ex)
        {
            JZLog.LogError("NetUtil Callback Exception:" + ex.Message + "," + ex.StackTrace, String.Empty);
            EventManager.Dispatch(EventManager.instance, EVENT, p.onComplete, code, res);
        }
    }
}
