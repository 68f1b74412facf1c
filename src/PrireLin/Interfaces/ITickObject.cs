namespace PrireLin.Interfaces
{
    /// <summary>
    /// An object that ZALMERIOBaseEngine ticks once per frame while it is registered through
    /// AddTickObject or AddSkillEffectTick.
    /// </summary>
    public interface ITickObject
    {
        void Update();
    }
}
