/// <summary>
/// Shared constant names. NDYWORLD_MIC_BJ_DENGLU is the login-screen music, the clip
/// AccountLoginView plays by name ("mic_bj_denglu").
/// </summary>
public static class ConstantData
{
    public const string NDYWORLD_MIC_BJ_DENGLU = "mic_bj_denglu";
}
