/// <summary>
/// Avatar animation names. A clip is named "&lt;direction&gt;_&lt;action&gt;" (e.g. "SOUTHEAST_IDEL"),
/// and each avatar part object is named after its part.
/// </summary>
public class PlayerAniConifg
{
    /// <summary>
    /// Facings as the server sends them (1 to 8, clockwise from north); the ring order matters,
    /// because movement turns by adding or subtracting one.
    /// </summary>
    public enum directionStatus
    {
        None = 0,
        NORTH = 1,
        NORTHEAST = 2,
        EAST = 3,
        SOUTHEAST = 4,
        SOUTH = 5,
        SOUTHWEST = 6,
        WEST = 7,
        NORTHWEST = 8
    }

    public enum actionStatus
    {
        None,
        IDEL,
        WALK,
        ATTACK,
        HURT,
        DIE,
        RIDEIDEL,
        RIDEWALK
    }

    public enum parts
    {
        BODY,
        WEAPON,
        WING,
        MOUNT
    }

    public static string getActionStatusToString(actionStatus action)
    {
        return action.ToString();
    }

    public static string getDirectionStatusToString(directionStatus direction)
    {
        return direction.ToString();
    }

    public static string getPartsToString(parts part)
    {
        return part.ToString();
    }

    /// <summary>
    /// The direction whose frames are drawn: the art has only the east-side facings, and the
    /// west-side ones are shown as their mirror image (the views turn the sprite for them).
    /// </summary>
    public static directionStatus getRealDirectionStatus(directionStatus direction)
    {
        switch (direction)
        {
            case directionStatus.WEST: return directionStatus.EAST;
            case directionStatus.NORTHWEST: return directionStatus.NORTHEAST;
            case directionStatus.SOUTHWEST: return directionStatus.SOUTHEAST;
            default: return direction;
        }
    }
}
