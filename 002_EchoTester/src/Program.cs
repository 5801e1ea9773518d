/*
 * Prints a banner, echoes each command-line argument on its own line, then blocks for a fixed
 * delay before the process ends.
 */
using System;

namespace EchoTester
{
    class Program
    {
        /// <summary>
        /// Seconds to wait before exit; the delay and both messages use it, so they always agree.
        /// </summary>
        const int TIMEOUT = 5;

        static void Main(string[] args)
        {
            Console.WriteLine("EchoTester v1.0 (by devuser)");
            Console.WriteLine("This simple tool will just echo back the command line arguments given to it, and exit after " + TIMEOUT + " seconds.");

            Console.WriteLine();

            TimeSpan wait = new TimeSpan(0, 0, TIMEOUT);

            Console.WriteLine("Arguments:");

            // With no arguments, only the headers print.
            foreach (string s in args)
            {
                Console.WriteLine(s);
            }

            Console.WriteLine();
            Console.WriteLine("Exiting in " + TIMEOUT + " seconds...");

            System.Threading.Thread.Sleep(wait);
        }
    }
}
