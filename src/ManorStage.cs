/// <summary>
/// Stage of the guild manor war (GuildManorStageResp.stage); the values are
/// GuildFightStage.StageType's: sign-up, matching, before the fight, fight, fight over, rest day.
/// </summary>
public enum ManorStage
{
    ManorStageSignUp = GuildFightStage.StageType.STAGE_APPLY,
    ManorStageSignUpMatching = GuildFightStage.StageType.STAGE_MATCH,
    ManorStageHitBefor = GuildFightStage.StageType.STAGE_PREPARE,
    ManorStageFight = GuildFightStage.StageType.STAGE_START,
    ManoStageFightEnd = GuildFightStage.StageType.STAGE_END,
    ManorStageRest = GuildFightStage.StageType.STAGE_SUNDAY
}
