/// <summary>The hint marker shown on a button.</summary>
public enum UIHintStatusType
{
    HST_NONE = 0,
    HST_QUEST_FIN = 1
}
