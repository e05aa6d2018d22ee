// The start: plays Unity's part for the game's scripts. It loads the scene named on the command
// line ("Loading" by default, which loads "Main" by itself) and reads commands from standard input.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        Host host = new Host(Console.Out, Console.Error);
        host.Start(args.Length > 0 ? args[0] : "Loading");
        host.Run(Console.In);
        return 0;
    }
}
