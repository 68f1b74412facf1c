/// <summary>
/// Stage of the camp siege (CampStageResp.stage): 1 preparing, 2 fighting (CampWarInfoView).
/// </summary>
public enum CampStageType
{
    READY = 1,
    START = 2
}
