using System;
using UnityEngine;

namespace Host
{
    /// <summary>Starts at scene 0 and runs the commands read from standard input, one a line.</summary>
    public static class Program
    {
        public static void Main()
        {
            Scenes.Start();
            string line;
            while (!World.QuitRequested && (line = Console.ReadLine()) != null)
            {
                try { Commands.Run(line); }
                catch (ArgumentException e) { Console.Error.WriteLine(e.Message); }
            }
        }
    }
}
