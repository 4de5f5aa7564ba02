/*
 * Runs the game as a console loop. It builds a Game, prints its first screen, then reads lines
 * until input ends or a line is quit. Blank lines are skipped; every other line is echoed after ">
 * ", passed to Game.Do, and the reply is printed.
 */
using System;
using System.Text;

namespace Example
{
    /// <summary>
    /// Starts the game and plays the commands read from standard input, one a line.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            Game game = new Game();
            Console.WriteLine(game.Screen);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim() == string.Empty)
                    continue;
                Console.WriteLine("\n> " + line.Trim());
                try
                {
                    Console.WriteLine(game.Do(line));
                }
                catch (Exception exception)
                {
                    // Printing the exception here, rather than letting it escape, keeps the loop
                    // reading later commands.
                    Console.WriteLine("error: " + exception);
                }
            }
        }
    }
}
