using System;
using System.Globalization;

namespace Host
{
    /// <summary>
    /// The start: loads the game's scene and runs it, reading one command a line from standard
    /// input (wait SECONDS, tap BUTTON [ID], touch X Y, drag X Y, release, key KEY, pause, resume,
    /// quit) and printing after each a line of what the game shows. --seed N starts the random
    /// numbers from N, so that a run can be repeated.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int seed = 0;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--seed") seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture);

            var session = new Session(seed);
            Console.WriteLine(session.Status());
            string command;
            while (!session.Quit && (command = Console.ReadLine()) != null)
                Console.WriteLine(session.Run(command));
            return 0;
        }
    }
}
