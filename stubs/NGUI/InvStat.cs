// Stand-in for the NGUI plugin: InvStat, a stat entry of NGUI's inventory example. The game only keeps
// a list of them on its item template (Config.ItemTpl.stats) and reads none of their fields.
[System.Serializable]
public class InvStat
{
}
