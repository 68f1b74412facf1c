// Stand-in for the game's servers (account server and game server on one loopback port).
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
