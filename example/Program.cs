// The example program: plays Unity's part on the command line. It loads scene 0, then reads one
// command a line from standard input, runs it as input to the engine and prints the screen.
// Usage: dotnet run --project example [--seed N] [--prefs FILE]
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int? seed = null;
            string prefs = "player.prefs";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
                else if (args[i] == "--prefs") prefs = args[i + 1];
            }
            Host.Start(prefs, seed);
            Console.WriteLine(Host.Render());
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                try
                {
                    Host.Command(line);
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(e.Message);
                }
                catch (InvalidOperationException e)
                {
                    Console.WriteLine(e.Message);
                }
                if (!Engine.QuitRequested) Console.WriteLine(Host.Render());
            }
            Console.WriteLine("(the game has quit)");
        }
    }
}
