// Stand-in for the game's launcher, another program: it only says that it started, and where.
using System;

namespace VelmeDor
{
    public class Launcher
    {
        public static void Main()
        {
            Console.WriteLine("MelroRenLauncher stand-in started in " + Environment.CurrentDirectory);
        }
    }
}
