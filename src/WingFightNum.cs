/// <summary>
/// A wing's fight numbers as WingManager.FormatWingProperty reads them: by reflection over the
/// public fields (a "...min"/"...max" pair becomes one range row). No code fills one today, so it
/// declares no fields and formats to an empty list.
/// </summary>
public class WingFightNum
{
}
