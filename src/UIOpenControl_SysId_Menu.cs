/// <summary>Function id of the duke system.</summary>
public enum UIOpenControl_SysId_Menu
{
    duke = 114
}
