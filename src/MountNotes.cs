/// <summary>
/// Note-name constants for mount training; each value equals its own name.
/// </summary>
public class MountNotes
{
    public const string TRAIN_MOUNT = "TRAIN_MOUNT";
    public const string TRAIN_MOUNT_BACK = "TRAIN_MOUNT_BACK";
    public const string TRAIN_MOUNT_VIEW_UPDATE = "TRAIN_MOUNT_VIEW_UPDATE";
}
