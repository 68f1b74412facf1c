/// <summary>Function id of gem-stone inlay on equipment slots; the value is FunctionID's.</summary>
public enum KeyWord
{
    FUNCTION_GEMSTONE = (int)FunctionID.GEM_INLAY_PAGE
}
