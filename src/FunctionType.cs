/// <summary>
/// Function ids the skill views check: the rune page is the rune-stone function of
/// FunctionHider.FunctionModule. Global, so it is found before the Config.FunctionType table
/// record in files that import Config.
/// </summary>
public enum FunctionType
{
    FUWEN = (int)FunctionHider.FunctionModule.FM_MODULE_STONE
}
