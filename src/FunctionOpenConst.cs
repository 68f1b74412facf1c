/// <summary>Function id of the wanted (offer) task tab.</summary>
public enum FunctionOpenConst
{
    FUNCTION_OPEN_ID_WANTED = 101
}
