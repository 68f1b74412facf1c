/// <summary>
/// 延时执行的统一类,主要为解决预加载UI函数的调用顺序问题
/// </summary>
public class DelayRun : DelayTickOBJ
{
    private DelayFun _data;
    private bool _isRunOnce = false;
    /// <summary>
    /// 延时执行的统一类,主要为解决预加载UI函数的调用顺序问题
    /// </summary>
    public DelayRun(float time, DelayFun delayFun, bool isOnce = false) : base(time)
    {
        _data = delayFun;
        _isRunOnce = isOnce;
    }

    /// <summary>
    /// Once the delay has passed, this runs on every tick; the callback fires only once only when
    /// _isRunOnce removes the object.
    /// </summary>
    public override void DelayUpdate()
    {
        // The callback gets this instance, so it can unregister a repeating run itself.
        _data(this);
        if (_isRunOnce)
            PrireLin.ZALMERIOBaseEngine.RemoveTickObject(this);
    }

    /// <summary>
    /// A time of zero or less registers nothing, so the callback never runs; isOnce defaults to
    /// true here but to false in the constructor.
    /// </summary>
    public static void Run(float time, DelayFun delayFun, bool isOnce = true)
    {
        if (time > 0)
            PrireLin.ZALMERIOBaseEngine.AddTickObject(new DelayRun(time, delayFun, isOnce));
    }
}
