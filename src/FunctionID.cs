/// <summary>Function ids of the gem inlay page (66, the unit RedPointManager hangs ROLE_STONE under) and the evolution page (106, the role panel's shared tab id).</summary>
public enum FunctionID
{
    GEM_INLAY_PAGE = 66,
    EVOLUTION_PAGE = 106
}
