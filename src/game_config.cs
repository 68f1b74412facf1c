/// <summary>Game-wide ids by the names a few activity and property views use: the careers are Career's, the camp-battle function FunctionHider.FunctionModule's.</summary>
public static class game_config
{
    public enum activity_time
    {
        camp = 1
    }

    public enum game_system
    {
        game_system_workcity = (int)FunctionHider.FunctionModule.FM_MODULE_CAMP_BATTLE_MAP
    }

    public enum state_type
    {
        change = 2,
        END = 3
    }

    public enum career
    {
        swordsman = (int)Career.WARRIOR,
        legend = (int)Career.MAGICIAN,
        destroyer = (int)Career.TAOIST
    }
}
