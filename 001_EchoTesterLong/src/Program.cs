/*
 * Prints a banner, echoes each command-line argument on its own line, then sleeps for a random
 * whole number of minutes so the process exits late.
 */
namespace EchoTesterLong
{
    using System;

    internal class Program
    {
        private static void Main(string[] args)
        {
            Console.WriteLine("EchoTesterLong v1.0 (by jdoe)");
            Console.WriteLine("This simple tool will just echo back the command line arguments given to it, and exit after a random number of minutes (1-5).");
            Console.WriteLine();

            var rnd = new Random();
            // The upper bound of Next is exclusive, so this yields 1 through 5 inclusive.
            int minutes = rnd.Next(1, 6);
            var ts = new TimeSpan(0, minutes, 0);

            Console.WriteLine("Arguments:");
            foreach (string arg in args)
            {
                Console.WriteLine(arg);
            }
            Console.WriteLine();
            Console.WriteLine("Exiting in " + minutes + " minutes...");

            // The process ends once this sleep returns.
            System.Threading.Thread.Sleep(ts);
        }
    }
}
