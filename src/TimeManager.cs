/*
 * Keeps the client's estimate of server time and watches connection health, next to static and
 * instance helpers that turn second or millisecond counts into display strings. OnInit registers
 * OnHeartBeatResp, puts this object and a HeartBeatDurationAction on the engine's tick list and
 * sends the first HeartBeat. Each response stores the server timestamp with the local tick count,
 * so CurServerTime can extrapolate from it, and feeds the round trip into a three-sample ping
 * average. Update runs every frame: it detects long gaps between frames, averages frame deltas and
 * counts failed packet checks, closing the socket after repeated failures. OnDispose undoes the
 * registrations made in OnInit.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using PrireLin;
using PrireLin.Interfaces;
using PrireLin.Managers;
using NetProtocol;

public class TimeManager : ManagerTemplate<TimeManager>, ITickObject
{
    public enum DateUnit { MILLISECOND = 1000 } // milliseconds per second (CurServerTime is in ms)
    private const int MAX_TIMEOUT_TIMES = 3;
    private const int _perMinFrameCount = 0x708;
    private const int TIMEOUT_TIMES = 3;
    private const int AVG_TIMES = 3;
    /// <summary>
    /// Only read in this class: Update compares CurPackageInTime with CurLocalTimeSec, so it must
    /// hold whole seconds in the same scale, and the timeout report prints all four values.
    /// </summary>
    public long CurPackageInTime = 0L;
    public List<long> CurPackageInCode = new List<long>();
    public long CurPackageOutTime = 0L;
    public List<long> CurPackageOutCode = new List<long>();
    public string nExData;
    private int _loginTime;
    private string BeginGameTime = "0";
    /// <summary>
    /// Non-null only between OnInit and OnDispose; HeartBeat checks it to decide whether a request
    /// may be sent.
    /// </summary>
    private HeartBeatDurationAction hearBeatAction;
    private int _systemTimeAtStartup;
    private int _timeOutCount;
    public static int HeartBeatTime = 5;
    /// <summary>
    /// Set when the timeout path with a working network fires; while it is true Update skips every
    /// timeout check, and only OnDispose or OnInit clear it.
    /// </summary>
    private bool isTimeout;
    private int timeOutSeconds = 5;
    private int _checkTimeOutSeconds = 5;
    private int serverStartTime;
    private int mergeServerTime;
    /// <summary>
    /// Averaged frame time, in seconds, accumulated since the last timeout check.
    /// </summary>
    private float index;
    private List<float> deltTimeList = new List<float>();
    private float avgDeltTime;
    /// <summary>
    /// Real time of the last frame seen by CheckGetBackGame; 0 means no stamp yet.
    /// </summary>
    private float _skipTime;
    private bool _overTimeFlag;
    /// <summary>
    /// Starts at the threshold so the very first Update already passes it.
    /// </summary>
    private int _currentFrame = 0x708;
    private int speedUpCount;
    private List<int> historyGap = new List<int>();
    /// <summary>
    /// Server timestamp in ms from the last heartbeat response; together with LastSnyLocalTime, the
    /// local ticks when it arrived, it anchors CurServerTime.
    /// </summary>
    private long LastSnyServerTime = 0L;
    private long LastSnyLocalTime = 0L;
    /// <summary>
    /// Local ticks when the last heartbeat request went out; OnHeartBeatResp subtracts it to get
    /// the round trip.
    /// </summary>
    private long LastSnyReqLocalTime = 0L;
    private long PingStamp = 0L;
    private long PingStander = ((long)Math.Pow((double)10.0, (double)7.0));
    public bool lastpingstatus;
    private float LasSnyRealTime;
    private int _CountTimeOut;
    private int _lastPingValue;
    /// <summary>
    /// Samples gathered in the current ping batch; starting at 3 makes the first response close a
    /// batch at once.
    /// </summary>
    private int _countPing = 3;
    private int _countPingValue = -1;

    /// <summary>
    /// Runs each frame from Update and catches a gap of five seconds or more of real time between
    /// two frames. While the flag is clear and frames arrive within 5 s it only moves the stamp
    /// forward; the first longer gap sets _overTimeFlag, dispatches an event to TipsManager and
    /// shows the timeout panel if the socket is not really connected. While the flag is set neither
    /// branch runs; Update clears it once a packet check passes.
    /// </summary>
    private void CheckGetBackGame()
    {
        if (((this._skipTime == 0f) && !this._overTimeFlag) || (((Time.realtimeSinceStartup - this._skipTime) < 5f) && !this._overTimeFlag))
        {
            this._skipTime = Time.realtimeSinceStartup;
        }
        else if (!this._overTimeFlag)
        {
            this._overTimeFlag = true;
            EventManager.instance.DispatchEvent(TipsManager.instance, "CLEAR_BILIBILI", new object[0]);
            if (!SocketManager.instance.IsConnectedReal)
            {
                (ZALMERIOBaseEngine.instance as Engine).OnDisconnectShowPanel(new object[] { ClosePanel.CloseType.Timeout });
            }
        }
    }

    /// <summary>
    /// gap is the local real-time milliseconds between two heartbeat responses minus the server's
    /// milliseconds between them, so it stays near 0 while both clocks agree. A gap above 2000 ms
    /// extends the streak and any other value resets it; on the fifth large gap in a row, once more
    /// than 20 gaps are recorded, it sends ClientFpsReq with fps 100 (not in the Windows editor)
    /// and reports the full history. This repeats on each further large gap.
    /// </summary>
    private void CheckSpeedUp(float gap)
    {
        this.historyGap.Add((int)gap);
        if (gap > 2000f)
        {
            this.speedUpCount++;
        }
        else
        {
            this.speedUpCount = 0;
        }
        if ((this.speedUpCount > 4) && (this.historyGap.Count > 20))
        {
            NetProtocol.ClientFpsReq message = new NetProtocol.ClientFpsReq();
            message.fps = 100;
            if (Application.platform != RuntimePlatform.WindowsEditor)
            {
                ProtocolManager.instance.SendMessage(CommandCode.CLIENT_FPS_REQ, message);
            }
            string gaps = string.Empty;
            foreach (int historyValue in this.historyGap)
            {
                gaps = gaps + historyValue + ",";
            }
            HttpUtil.ReportError("FSP Error!!!!!!!!!!!!!! cur gap: " + gaps);
        }
    }

    /// <summary>
    /// value is an averaged ping in ms; above HeartBeatTime * 1000 (5000 with the default 5) it
    /// extends a streak, otherwise the streak resets. The fourth slow average in a row dispatches
    /// DISCONNECT_SHOW_PANEL, reports the last packet times and codes, and closes the socket.
    /// </summary>
    public void _CheckTimeOut(int value)
    {
        if (value > HeartBeatTime * 1000)
        {
            this._CountTimeOut++;
        }
        else
        {
            this._CountTimeOut = 0;
        }
        if (this._CountTimeOut > 3)
        {
            EventManager.instance.DispatchEvent(SocketManager.instance, "DISCONNECT_SHOW_PANEL", new object[] { ClosePanel.CloseType.Timeout });
            HttpUtil.instance.ErrorReport(string.Concat(new object[]
            {
                "ConnectTimeOut!!!!!!!!curTime:", this.CurLocalTimeSec(),
                "_____lastOutTime:", this.CurPackageOutTime,
                "_____lastOutCode:", this.getStrEx(this.CurPackageOutCode),
                "_____lastInTime:", this.CurPackageInTime,
                "_____lastInCode:", this.getStrEx(this.CurPackageInCode),
                "curGameTime", this.BeginGameTime,
                "ex", this.nExData
            }));
            SocketManager.instance.Close(true);
        }
    }

    /// <summary>
    /// Works in batches of three: after a batch closes, the next three calls only add to the sum,
    /// and the fourth divides by 3, clamps at 0, notifies PING_STATUS_CHANGE if the average
    /// changed, hands it to _CheckTimeOut and starts over; the value passed on that closing call is
    /// not summed. Samples 40, 50, 60 give 50. On the very first call -1 / 3 is 0 in integer
    /// division, equal to the initial _lastPingValue, so nothing is notified.
    /// </summary>
    private void _CountAvgPing(int value)
    {
        if (this._countPing < 3)
        {
            this._countPingValue += value;
            this._countPing++;
        }
        else
        {
            int avgPing = Math.Max(0, this._countPingValue / 3);
            if (this._lastPingValue != avgPing)
            {
                this._lastPingValue = avgPing;
                Facade.Instance.SendNotification("PING_STATUS_CHANGE", avgPing);
            }
            this._CheckTimeOut(avgPing);
            this._countPing = 0;
            this._countPingValue = 0;
        }
    }

    /// <summary>
    /// Local wall-clock time as whole seconds counted from DateTime's tick origin, since Ticks run
    /// at 10^7 per second.
    /// </summary>
    public long CurLocalTimeSec()
    {
        return DateTime.Now.Ticks / 10000000;
    }

    /// <summary>
    /// Server time in ms: the last response's timestamp plus the local milliseconds since it
    /// arrived (ticks / 10000). A response of 1 000 000 followed 2.5 s later gives 1 002 500.
    /// </summary>
    public long CurServerTime()
    {
        return (this.LastSnyServerTime + ((DateTime.Now.Ticks - this.LastSnyLocalTime) / 10000L));
    }

    /// <summary>
    /// True once more than 10 000 ms have passed since the last heartbeat response or the last
    /// RestDelayTime call.
    /// </summary>
    public bool IsLostConnect()
    {
        return ((DateTime.Now.Ticks - this.LastSnyLocalTime) / 10000L) > 10000L;
    }

    public long CurServerTimeSec()
    {
        return (this.CurServerTime() / 1000L);
    }

    void GameTimeUpdate()
    {
    }

    public DateTime CurrentTime()
    {
        return DateTime.Now;
    }

    /// <summary>
    /// Seconds from now until stamp, as a double; positive while stamp lies ahead, measured on the
    /// same scale as CurrentTimeStamp.
    /// </summary>
    public double TranslateTimeStamp(long stamp)
    {
        DateTime now = DateTime.Now;
        double current = (double)((now.ToUniversalTime().Ticks - 0x89f7ff5f7b58000L) / 10000000.0);
        return stamp - current;
    }

    /// <summary>
    /// Current UTC ticks minus the constant tick count that GetDateByMS also subtracts, divided by
    /// 10^7 to give fractional seconds.
    /// </summary>
    public double CurrentTimeStamp
    {
        get
        {
            DateTime now = DateTime.Now;
            return (double)((now.ToUniversalTime().Ticks - 0x89f7ff5f7b58000L) / 10000000.0);
        }
    }

    /// <summary>
    /// Falls back to one frame at GameConfig.FRAME_RATE until Update has averaged its first 100
    /// frame deltas.
    /// </summary>
    public float AVG_DELT_TIME
    {
        get
        {
            if (this.avgDeltTime == 0f)
            {
                return (1f / GameConfig.FRAME_RATE);
            }
            return this.avgDeltTime;
        }
    }

    /// <summary>
    /// Seconds as hh:mm:ss with two-digit padding; hours are not wrapped at 24, so 3725 gives
    /// 01:02:05 and 90000 gives 25:00:00. Negative input returns a fixed placeholder.
    /// </summary>
    public static string FormatTime(long timeTemp, bool exceptZero = false)
    {
        if (timeTemp < 0L)
        {
            return "00分00秒";
        }
        long seconds = timeTemp % 60L;
        long minutes = (timeTemp / 60L) % 60L;
        long hours = timeTemp / 3600L;
        string secStr = string.Empty;
        string minStr = string.Empty;
        string hourStr = string.Empty;
        if (seconds < 10L)
        {
            secStr = "0";
        }
        secStr = secStr + seconds.ToString();
        if (minutes < 10L)
        {
            minStr = "0";
        }
        minStr = minStr + minutes.ToString();
        if (hours < 10L)
        {
            hourStr = "0";
        }
        hourStr = hourStr + hours.ToString();
        return (((hourStr + ":") + minStr + ":") + secStr);
    }

    /// <summary>
    /// Minutes are total minutes, not wrapped at 60: 3725 gives 62:05.
    /// </summary>
    public static string FormatTimeMinSec(long timeTemp, bool exceptZero = false)
    {
        if (timeTemp < 0L)
        {
            return "00:00";
        }
        long seconds = timeTemp % 60L;
        long minutes = timeTemp / 60L;
        long hours = timeTemp / 3600L;
        string secStr = string.Empty;
        string minStr = string.Empty;
        if (seconds < 10L)
        {
            secStr = "0";
        }
        secStr = secStr + seconds.ToString();
        if (minutes < 10L)
        {
            minStr = "0";
        }
        minStr = minStr + minutes.ToString();
        return ((minStr + ":") + secStr);
    }

    /// <summary>
    /// Adding the int 0 to a string prepends the character '0', so 9:05 becomes 09:05.
    /// </summary>
    public string GetCurrentTime()
    {
        string hourStr = this.CurrentTime().Hour.ToString();
        string minStr = this.CurrentTime().Minute.ToString();
        if (hourStr.Length == 1)
        {
            hourStr = 0 + hourStr;
        }
        if (minStr.Length == 1)
        {
            minStr = 0 + minStr;
        }
        return (hourStr + ":" + minStr);
    }

    /// <summary>
    /// Hours and their colon appear only from 3600 up: 125 gives 02:05 and 3725 gives 01:02:05;
    /// minutes and seconds are always two digits.
    /// </summary>
    public string GetCountDown(long t, string fmt = "h:m:s")
    {
        string hourStr = string.Empty;
        int hours = (int)(t / 3600L);
        if (hours > 0)
        {
            hourStr = hours.ToString().PadLeft(2, '0') + ":";
        }
        string minStr = string.Empty;
        minStr = ((int)((t % 3600L) / 60L)).ToString().PadLeft(2, '0');
        string secStr = string.Empty;
        secStr = ":" + (t % 60L).ToString().PadLeft(2, '0');
        return ((hourStr + minStr) + secStr);
    }

    /// <summary>
    /// Treats timeStamp as whole seconds: appending seven zeros multiplies by 10^7 to give ticks,
    /// which are added to 1 January 1970 passed through TimeZone.CurrentTimeZone.ToLocalTime. A
    /// non-numeric string makes long.Parse throw.
    /// </summary>
    public static DateTime GetTime(string timeStamp)
    {
        DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(0x7b2, 1, 1));
        long ticks = long.Parse(timeStamp + "0000000");
        TimeSpan value = new TimeSpan(ticks);
        return time.Add(value);
    }

    /// <summary>
    /// Local hour, minute and second of the current server time, through GetTime.
    /// </summary>
    public void GetTimeFormat(out int hour, out int min, out int second)
    {
        long serverSec = this.CurServerTimeSec();
        DateTime time = GetTime(serverSec.ToString());
        hour = time.TimeOfDay.Hours;
        min = time.TimeOfDay.Minutes;
        second = time.TimeOfDay.Seconds;
    }

    public void GetTimeDayMinSec(long time, out int hour, out int min, out int second)
    {
        DateTime date = GetTime(time.ToString());
        hour = date.TimeOfDay.Hours;
        min = date.TimeOfDay.Minutes;
        second = date.TimeOfDay.Seconds;
    }

    internal long GetCurMoveTime()
    {
        return this.CurServerTime();
    }

    public string GetDataYMD_1(long time)
    {
        return this.GetDateByFormat(time, "yyyy.MM.dd");
    }

    public static string GetDate(long time, bool allcontent = false, string ymdFormat = null, string hmsFormat = null)
    {
        return GetDateByMS(time, allcontent, ymdFormat, hmsFormat);
    }

    /// <summary>
    /// Seconds are turned into milliseconds before delegating.
    /// </summary>
    public static string GetDateBySec(long time, bool allcontent = false, string ymdFormat = null, string hmsFormat = null)
    {
        return GetDateByMS(time * 1000L, allcontent, ymdFormat, hmsFormat);
    }

    public static string GetDateByMS(long time, bool allcontent = false, string ymdFormat = null, string hmsFormat = null)
    {
        return GetDateByMS(time, allcontent, true, ymdFormat, hmsFormat);
    }

    /// <summary>
    /// date and t2 share the same 1970-1-1 8:00 base, so they compare on equal terms: date adds the
    /// given milliseconds and t2 adds the UTC ticks elapsed past the subtracted constant. With
    /// isNeedTime false only the date part is shown; otherwise the time is appended to the date
    /// when allcontent is set or the day of month differs from today's, and shown alone when it
    /// matches.
    /// </summary>
    public static string GetDateByMS(long time, bool allcontent = false, bool isNeedTime = true, string ymdFormat = null, string hmsFormat = null)
    {
        DateTime d = DateTime.Parse("1970-1-1 8:00:00");
        DateTime date = d.AddMilliseconds(time);
        DateTime t = DateTime.Parse("1970-1-1 8:00:00");
        DateTime t2 = t.AddTicks(DateTime.UtcNow.Ticks - 0x89f7ff5f7b58000L);
        if (ymdFormat == null)
        {
            ymdFormat = "MM月dd日";
        }
        if (hmsFormat == null)
        {
            hmsFormat = "HH:mm";
        }
        if (!isNeedTime)
        {
            return date.ToString(ymdFormat);
        }
        if ((t2.Day != date.Day) || allcontent)
        {
            return date.ToString(ymdFormat + " " + hmsFormat);
        }
        return date.ToString(hmsFormat);
    }

    /// <summary>
    /// Always shows yyyy.MM.dd; hourTime decides whether HH:mm follows.
    /// </summary>
    public static string formatTimeScale(long time, bool hourTime = false)
    {
        return GetDateByMS(time, true, hourTime, "yyyy.MM.dd", "HH:mm");
    }

    /// <summary>
    /// time is in seconds, added to the same 1970-1-1 8:00 base that GetDateByMS uses.
    /// </summary>
    public string GetDateByFormat(long time, string format = "MM月dd日 HH:mm")
    {
        DateTime d = DateTime.Parse("1970-1-1 8:00:00");
        return d.AddSeconds(time).ToString(format);
    }

    public string GetDateMD(long time)
    {
        return this.GetDateByFormat(time, "MM月dd日");
    }

    public string GetDateYMD(long time)
    {
        return this.GetDateByFormat(time, "yy-MM-dd");
    }

    /// <summary>
    /// Turns a DataTimeStyle into seconds: both start-time kinds add day * 86400 plus second to the
    /// stored start, so day 2 and second 3600 after a start of S gives S + 176400; UNIX_TIME
    /// returns second unchanged. The stored starts stay 0 until their property setters run.
    /// </summary>
    public int getDataTime(DataTimeStyle timeStyle)
    {
        int result = 0;
        switch (timeStyle.type)
        {
            case DataTimeStyle.DataTimeType.SERVER_START_TIME:
                result = this.serverStartTime + (((timeStyle.day * 0x18) * 60) * 60) + timeStyle.second;
                break;

            case DataTimeStyle.DataTimeType.UNIX_TIME:
                result = timeStyle.second;
                break;

            case DataTimeStyle.DataTimeType.MERGER_SERVER_START_TIME:
                result = this.mergeServerTime + (((timeStyle.day * 0x18) * 60) * 60) + timeStyle.second;
                break;
        }
        return result;
    }

    /// <summary>
    /// Codes 2 and 3 pick the two start-time kinds; any other code, 0 and 1 included, gives
    /// UNIX_TIME, so the codes do not follow the enum's own numbering.
    /// </summary>
    public DataTimeStyle.DataTimeType getDataTimeType(int type)
    {
        DataTimeStyle.DataTimeType result = DataTimeStyle.DataTimeType.UNIX_TIME;
        switch (type)
        {
            case 2:
                return DataTimeStyle.DataTimeType.SERVER_START_TIME;

            case 3:
                return DataTimeStyle.DataTimeType.MERGER_SERVER_START_TIME;
        }
        return result;
    }

    /// <summary>
    /// Each code gets a dash before it after the initial dash: [5, 7] gives --5-7 and an empty list
    /// gives -.
    /// </summary>
    public string getStrEx(List<long> da)
    {
        string result = "-";
        for (int i = 0; i < da.Count; i++)
        {
            result = result + "-" + da[i];
        }
        return result;
    }

        /// <summary>
        /// Subtracts the local hour, minute and second of the current server time from it, giving
        /// the server second at local midnight; 10:30:15 removes 37815. The parts are read through
        /// the singleton instance rather than this.
        /// </summary>
        public long getTodayStartTimeSec()
        {
            int hour;
            int min;
            int second;
            instance.GetTimeFormat(out hour, out min, out second);
            int elapsed = ((hour * 60) * 60) + (min * 60) + second;
            return this.CurServerTimeSec() - elapsed;
        }

        public long getDayStartTimeSec(long time)
        {
            int hour;
            int min;
            int second;
            instance.GetTimeDayMinSec(time, out hour, out min, out second);
            long elapsed = ((hour * 60) * 60) + (min * 60) + second;
            return (time - elapsed);
        }

    /// <summary>
    /// Stamps the request's local ticks so OnHeartBeatResp can measure the round trip.
    /// </summary>
    public void HeartBeat()
    {
        if (this.hearBeatAction != null)
        {
            this.LastSnyReqLocalTime = DateTime.Now.Ticks;
            ProtocolManager.instance.SendMessage(CommandCode.HEART_BEAT_REQ, null);
        }
    }
    /// <summary>
    /// args[1] carries the HeartBeatResp. The clock comparison is skipped on the first response,
    /// when no earlier server timestamp exists. Ticks / 10000 give the round trip in ms and 100 is
    /// subtracted before averaging: 1 800 000 ticks give 180 - 100 = 80.
    /// </summary>
    private void OnHeartBeatResp(params object[] args)
    {
        NetProtocol.HeartBeatResp resp = args[1] as NetProtocol.HeartBeatResp;
        if (this.LastSnyServerTime != 0L)
        {
            this.CheckSpeedUp((Time.realtimeSinceStartup - this.LasSnyRealTime) * 1000f - (resp.timestamp - this.LastSnyServerTime));
        }
        // The new anchors are stored only after CheckSpeedUp, which still needs the previous ones.
        this.LastSnyServerTime = resp.timestamp;
        this.LastSnyLocalTime = DateTime.Now.Ticks;
        this.LasSnyRealTime = Time.realtimeSinceStartup;
        PingStamp = LastSnyLocalTime - LastSnyReqLocalTime;
        int ping = (int)(PingStamp / 10000.0) - 100;
        _CountAvgPing(ping);
    }

    /// <summary>
    /// Reverses OnInit; clearing hearBeatAction stops HeartBeat from sending, and clearing
    /// isTimeout lets checks resume after the next OnInit.
    /// </summary>
    protected override void OnDispose()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.HEART_BEAT_RESP, new EventListener(this.OnHeartBeatResp));
        ZALMERIOBaseEngine.RemoveTickObject(this);
        ZALMERIOBaseEngine.RemoveTickObject(this.hearBeatAction);
        this.hearBeatAction = null;
        this.isTimeout = false;
    }

    /// <summary>
    /// The listener is registered before the first HeartBeat so its response is handled.
    /// BeginGameTime gets the current local seconds appended as text.
    /// </summary>
    protected override void OnInit()
    {
        this._skipTime = 0f;
        this._checkTimeOutSeconds = 5;
        this.timeOutSeconds = 5;
        BeginGameTime = BeginGameTime + CurLocalTimeSec();
        ProtocolManager.instance.AddProtocolListent(CommandCode.HEART_BEAT_RESP, new EventListener(this.OnHeartBeatResp));
        this.hearBeatAction = new HeartBeatDurationAction();
        ZALMERIOBaseEngine.AddTickObject(this.hearBeatAction);
        ZALMERIOBaseEngine.AddTickObject(this);
        isTimeout = false;
        HeartBeat();
    }

    /// <summary>
    /// Moves only the local anchor: CurServerTime then continues from the old server timestamp as
    /// if it had just arrived, and IsLostConnect restarts its 10-second window.
    /// </summary>
    public void RestDelayTime()
    {
        this.LastSnyLocalTime = DateTime.Now.Ticks;
    }

    /// <summary>
    /// realTimeSinceLogin counts whole seconds from this call.
    /// </summary>
    public void SetLoginTime()
    {
        this._loginTime = (int)Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Stores the given value minus seconds since startup so systemTime keeps counting: 1000 given
    /// at 20 s stores 980, and systemTime reads 1030 at 50 s.
    /// </summary>
    public void SetSystemTime(int systemTime)
    {
        this._systemTimeAtStartup = systemTime - (int)Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Builds a localized duration from the COMMON_DAY, COMMON_HOUR, COMMON_MIN and COMMON_SECOND
    /// texts; once a unit is shown every smaller unit follows even at zero, so 86400 yields day 1,
    /// hour 0, minute 0, second 0. dayStr gets only the day part, empty below one day; 0 gives an
    /// empty string.
    /// </summary>
    public string TimeFormat(double time, out string dayStr)
    {
        string result = string.Empty;
        int hours = (int)(time / 3600.0);
        int minutes = (int)((time - (hours * 3600)) / 60.0);
        int seconds = (int)((time - (hours * 3600)) % 60.0);
        int days = hours / 0x18;
        hours %= 0x18;
        if (days > 0)
        {
            result = OTManager.instance.GetOT("COMMON_DAY", new string[] { days.ToString() });
        }
        dayStr = result;
        if ((result != string.Empty) || (hours > 0))
        {
            result = result + OTManager.instance.GetOT("COMMON_HOUR", new string[] { hours.ToString() });
        }
        if ((result != string.Empty) || (minutes > 0))
        {
            result = result + OTManager.instance.GetOT("COMMON_MIN", new string[] { minutes.ToString() });
        }
        if ((result != string.Empty) || (seconds > 0))
        {
            result = result + OTManager.instance.GetOT("COMMON_SECOND", new string[] { seconds.ToString() });
        }
        return result;
    }

    /// <summary>
    /// Shows only the largest unit of day or hour: 90000 gives 1天 and 5400 gives 1小时. Below an hour
    /// it shows minutes then seconds, so 90 gives 1分30秒, 45 gives 45秒 and 0 gives an empty string.
    /// </summary>
    public string TimeFormat_Short(int time)
    {
        string result = string.Empty;
        int hours = time / 3600;
        int minutes = (time - (hours * 3600)) / 60;
        int seconds = time - (hours * 3600) - (minutes * 60);
        int days = hours / 0x18;
        if (days > 0)
        {
            return (days.ToString() + "天");
        }
        if ((result != string.Empty) || (hours > 0))
        {
            return (result + hours.ToString() + "小时");
        }
        if ((result != string.Empty) || (minutes > 0))
        {
            result = result + minutes.ToString() + "分";
        }
        if ((result != string.Empty) || (seconds > 0))
        {
            result = result + seconds.ToString() + "秒";
        }
        return result;
    }

    /// <summary>
    /// Full chain with fixed unit words, smaller units kept once one is shown: 90061 gives
    /// 1天1小时1分1秒 and 60 gives 1分0秒.
    /// </summary>
    public static string TimeFormatFullShow(int time)
    {
        string result = string.Empty;
        int hours = time / 3600;
        int minutes = (time - (hours * 3600)) / 60;
        int seconds = time - (hours * 3600) - (minutes * 60);
        int days = hours / 0x18;
        hours %= 0x18;
        if (days > 0)
        {
            result = days.ToString() + "天";
        }
        if ((result != string.Empty) || (hours > 0))
        {
            result = result + hours.ToString() + "小时";
        }
        if ((result != string.Empty) || (minutes > 0))
        {
            result = result + minutes.ToString() + "分";
        }
        if ((result != string.Empty) || (seconds > 0))
        {
            result = result + seconds.ToString() + "秒";
        }
        return result;
    }

    /// <summary>
    /// Always three two-digit fields with hours unbounded: 3725 gives 01:02:05; the int casts drop
    /// fractional seconds.
    /// </summary>
    public static string TimeFormat_Full(double time)
    {
        string result = string.Empty;
        int hours = (int)(time / 3600.0);
        int minutes = (int)((time - (hours * 3600)) / 60.0);
        int seconds = (int)((time - (hours * 3600)) % 60.0);
        if (hours.ToString().Length < 2)
        {
            result = result + "0" + hours.ToString() + ":";
        }
        else
        {
            result = result + hours.ToString() + ":";
        }
        if (minutes.ToString().Length < 2)
        {
            result = result + "0" + minutes.ToString() + ":";
        }
        else
        {
            result = result + minutes.ToString() + ":";
        }
        if (seconds.ToString().Length < 2)
        {
            result = result + "0" + seconds.ToString();
        }
        else
        {
            result = result + seconds.ToString();
        }
        return result;
    }

    /// <summary>
    /// Drops leading zero units and pads the rest: 65 gives 01:05, 3725 gives 01:02:05, 90061 gives
    /// 01:01:01:01 and 0 gives an empty string.
    /// </summary>
    public string TimeFormatColonShort(int time)
    {
        string result = string.Empty;
        int hours = time / 3600;
        int minutes = (time - (hours * 3600)) / 60;
        int seconds = time - (hours * 3600) - (minutes * 60);
        int days = hours / 0x18;
        hours %= 0x18;
        if (days > 0)
        {
            if (days.ToString().Length > 1)
            {
                result = days.ToString() + ":";
            }
            else
            {
                result = "0" + days.ToString() + ":";
            }
        }
        if ((result != string.Empty) || (hours > 0))
        {
            if (hours.ToString().Length > 1)
            {
                result = result + hours.ToString() + ":";
            }
            else
            {
                result = result + "0" + hours.ToString() + ":";
            }
        }
        if ((result != string.Empty) || (minutes > 0))
        {
            if (minutes.ToString().Length > 1)
            {
                result = result + minutes.ToString() + ":";
            }
            else
            {
                result = result + "0" + minutes.ToString() + ":";
            }
        }
        if ((result != string.Empty) || (seconds > 0))
        {
            if (seconds.ToString().Length > 1)
            {
                result = result + seconds.ToString();
            }
            else
            {
                result = result + "0" + seconds.ToString();
            }
        }
        if (result.EndsWith(":"))
        {
            return result.Substring(0, result.Length - 1);
        }
        return result;
    }

    /// <summary>
    /// January and February count as months 13 and 14 of the previous year, and the result runs 1
    /// to 7. For 2024-01-01, a Monday, month 13 of 2023 gives a sum of 2548, which is 0 mod 7, so
    /// it returns 1.
    /// </summary>
    public int CaculateWeekday(int year, int month, int day)
    {
        if (month == 1)
        {
            month = 13;
            year--;
        }
        if (month == 2)
        {
            month = 14;
            year--;
        }
        int sum = (((((day + (2 * month)) + ((3 * (month + 1)) / 5)) + year) + (year / 4)) - (year / 100)) + (year / 400);
        return ((sum % 7) + 1);
    }

    /// <summary>
    /// Seconds as hh:mm:ss with hours unbounded: 90000 gives 25:00:00.
    /// </summary>
    public string GetTimeFormat(long times)
    {
        int minutes = (int)(times / 60L);
        int hours = minutes / 60;
        minutes %= 60;
        int seconds = (int)(times % 60L);
        return (((this.GetText(hours) + ":") + this.GetText(minutes) + ":") + this.GetText(seconds));
    }

    private string GetText(int value)
    {
        if (value >= 10)
        {
            return value.ToString();
        }
        return ("0" + value);
    }

    /// <summary>
    /// Minutes are total minutes, so 3725 gives 62分05秒; only minutes and seconds appear in the
    /// result.
    /// </summary>
    public static string RemainTimeToFormat(long timeTemp)
    {
        if (timeTemp < 0L)
        {
            return "00分00秒";
        }
        long seconds = timeTemp % 60L;
        long minutes = timeTemp / 60L;
        long hours = timeTemp / 3600L;
        string secStr = string.Empty;
        string minStr = string.Empty;
        string hourStr = string.Empty;
        if (seconds < 10L)
        {
            secStr = "0";
        }
        secStr = secStr + seconds.ToString();
        if (minutes < 10L)
        {
            minStr = "0";
        }
        minStr = minStr + minutes.ToString();
        if (hours < 10L)
        {
            hourStr = "0";
        }
        hourStr = hourStr + hours.ToString();
        return (((minStr + "分") + secStr + "秒"));
    }

    public void Update()
    {
        this.CheckGetBackGame();
        // _currentFrame starts at 1800, so PER_MIN_UPDATE fires on the first frame and then every
        // 1801 frames.
        this._currentFrame++;
        if (this._currentFrame > 0x708)
        {
            this._currentFrame = 0;
            EventManager.instance.DispatchEvent(this, "PER_MIN_UPDATE", new object[0]);
        }
        // Every 101st call averages the 100 stored deltas and clears the list without storing that
        // frame's delta. Until then avgDeltTime is 0, so index does not grow and no timeout check
        // runs in the first 100 frames.
        if (this.deltTimeList.Count >= 100)
        {
            float total = 0f;
            for (int i = 0; i < this.deltTimeList.Count; i++)
            {
                total += this.deltTimeList[i];
            }
            this.avgDeltTime = (total / this.deltTimeList.Count) * 1f;
            this.deltTimeList.Clear();
        }
        else
        {
            this.deltTimeList.Add(Time.deltaTime);
        }
        if (SocketManager.instance.IsConnected)
        {
            // Once the timeout path with a working network has fired, the rest of Update,
            // GameTimeUpdate included, is skipped until isTimeout is cleared.
            if (this.isTimeout)
            {
                return;
            }
            this.index += this.avgDeltTime;
            // Checks about every _checkTimeOutSeconds of averaged frame time. A check fails when
            // the current local second is more than TimeOutSeconds past CurPackageInTime; a
            // passing check resets the count and the stall state CheckGetBackGame uses.
            if (this.index > this._checkTimeOutSeconds)
            {
                this.index = 0f;
                if ((this.CurLocalTimeSec() - this.CurPackageInTime) > this.TimeOutSeconds)
                {
                    this._timeOutCount++;
                }
                else
                {
                    this._timeOutCount = 0;
                    this._skipTime = 0f;
                    this._overTimeFlag = false;
                }
                // The fourth failed check in a row, about 20 s with the default 5 s interval,
                // reports ping 1000 and closes the socket, showing NetWorkClose when the Wi-Fi
                // check reports no connection and Timeout otherwise.
                if (this._timeOutCount > 3)
                {
                    this.lastpingstatus = true;
                    Facade.Instance.SendNotification("PING_STATUS_CHANGE", 0x3e8);
                    if (!SDKManager.instance.SDKWifi.IsNetworkConnecting())
                    {
                        JZLog.LogError("#####################WiFi is not Connecting");
                        (ZALMERIOBaseEngine.instance as Engine).OnDisconnectShowPanel(new object[]
                                                                                  {
                                                                                  ClosePanel.CloseType.
                                                                                      NetWorkClose
                                                                                  });
                        SocketManager.instance.Close(true);
                    }
                    else
                    {
                        JZLog.LogError("********************** WiFi is Connecting <<<<<<<<<<< TIMEOUT >>>>>>>>>>>>");
                        string pageView = ManagerTemplate<UIManager>.instance.getCurPlanes();
                        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo() != null)
                            pageView += "sceneId" + ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId;
                        isTimeout = true;
                        (ZALMERIOBaseEngine.instance as Engine).OnDisconnectShowPanel(new object[] { ClosePanel.CloseType.Timeout });
                        SocketManager.instance.Close(true);
                    }

                }
            }
        }
        this.GameTimeUpdate();
    }

    public int MergeServerTime
    {
        get
        {
            return this.mergeServerTime;
        }
        set
        {
            this.mergeServerTime = value;
        }
    }

    public int ServerStartTime
    {
        get
        {
            return this.serverStartTime;
        }
        set
        {
            this.serverStartTime = value;
        }
    }

    /// <summary>
    /// Estimated current time in the units given to SetSystemTime; before that call it equals whole
    /// seconds since startup.
    /// </summary>
    public int systemTime
    {
        get
        {
            return (this._systemTimeAtStartup + ((int)Time.realtimeSinceStartup));
        }
    }

    public int realTimeSinceLogin
    {
        get
        {
            return ((int)Time.realtimeSinceStartup - this._loginTime);
        }
    }

    public int TimeOutSeconds
    {
        get
        {
            return this.timeOutSeconds;
        }
        set
        {
            this.timeOutSeconds = value;
        }
    }

    /// <summary>
    /// Describes a time as day and second offsets from the base chosen by type, resolved by
    /// getDataTime; the parameterless constructor leaves type at SERVER_START_TIME, the enum's 0
    /// value.
    /// </summary>
    public class DataTimeStyle
    {
        public int day;
        public int second;
        public TimeManager.DataTimeStyle.DataTimeType type;

        public DataTimeStyle()
        {
        }

        public DataTimeStyle(TimeManager.DataTimeStyle.DataTimeType type, int day, int second)
        {
            this.type = type;
            this.day = day;
            this.second = second;
        }

        public enum DataTimeType
        {
            SERVER_START_TIME,
            MERGER_SERVER_START_TIME,
            UNIX_TIME
        }
    }
}
