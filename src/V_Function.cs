/// <summary>VIP privilege id of one-key mount training.</summary>
public static class V_Function
{
    public const int V_OPERATE_MOUNT_TRAIN_ONEKEY = 1;
}
