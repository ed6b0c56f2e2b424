/*
 * Starts the game in its splash scene and plays the commands typed on standard input, one a line
 * (see Player), until the input ends.
 */
using System;

public static class Program
{
    public static void Main()
    {
        Player.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Player.Execute(line);
        }
    }
}
