/// <summary>Reward state of a year/month card.</summary>
public enum YEAR_CARD_STATE
{
    CAN_GET = 1
}
