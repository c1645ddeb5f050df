/*
 * Reads one command a line from standard input until input ends or the game quits.
 */
using System;

public class program
{
    static void Main()
    {
        game the_game = new game();
        string line;
        while (!the_game.quit && (line = Console.ReadLine()) != null)
        {
            the_game.command(line);
        }
    }
}
