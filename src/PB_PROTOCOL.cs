/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum PB_PROTOCOL
{
    MapObjAddEffectRespCId = 12420,
    MapObjDelEffectRespCId = 12421,
    MapObjRegainHpRespCId = 12004,
    MapOutlookChangeRespCId = 12106,
    MapPlayerPkHonorChangeRespCId = 12507,
    MapPlayerStoneChangeRespCId = 12506,
    MapPlayerSynCId = 12101,
    MapPlayerWalkCId = 12301,
    UpdatePlayerStateCId = 12404,
}
