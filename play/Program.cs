// The start: reads the player's lines from standard input to the end and prints what each one shows.
using System;

public static class Program
{
    public static void Main()
    {
        Player.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Player.Execute(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
    }
}
