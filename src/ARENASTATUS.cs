/// <summary>Arena fight state (ArenaFightStatusUpdateResp.nowStatus: 0 countdown start, 1 countdown end; MyPetManager treats 3 as fighting).</summary>
public enum ARENASTATUS
{
    FIGHTING = 3
}
