/// <summary>
/// What a DelayCallManager delay counts: frames, seconds of game time (Time.time) or seconds of
/// real time (Time.realtimeSinceStartup).
/// </summary>
public enum DelayCallUnitTimeType
{
    Frame,
    GameTime,
    RealTime,
}
