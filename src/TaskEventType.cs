/// <summary>
/// Task targets that are game events rather than places (Config.TaskTarget.type): forging and
/// upgrading equipment, taking part in the roll task. The task tracker shows no progress tip for
/// the equipment ones and re-guides for the roll task. The numbers follow TaskTargetType's.
/// </summary>
public enum TaskEventType
{
    EVENT_CREATE_STRONG_EQUIP = 7,
    EVENT_UPGRADE_EQUIP = 8,
    EVENT_ATTEND_ROLLTASK = 9
}
