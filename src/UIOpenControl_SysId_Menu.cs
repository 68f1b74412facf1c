/// <summary>Function id of the duke system (ConfigGroup.FM_MODULE_DUKE).</summary>
public enum UIOpenControl_SysId_Menu
{
    duke = 96
}
