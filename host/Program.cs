// Example host: does the Unity player's part for the start of the game.
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
