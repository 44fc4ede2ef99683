// Starts the game: scene 0, then one command a line from standard input until it ends.
using System;

Game.Boot();
Console.WriteLine(Game.Screen());
Console.WriteLine(Game.Command("help"));
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(Game.Command(line));
}
