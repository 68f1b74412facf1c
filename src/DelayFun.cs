/// <summary>
/// What a DelayRun runs when its delay is over; it gets the DelayRun (to remove or reuse it).
/// </summary>
public delegate void DelayFun(DelayRun run);
