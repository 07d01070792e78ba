// Starts the game as Unity would, then reads one command a line and prints what the screen shows.
using System;

Host.Setup();
Console.WriteLine(Host.Help);
Console.WriteLine(Host.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
	if (!Host.Command(line))
		Console.WriteLine("not here: " + line.Trim() + "\n" + Host.Help);
	Console.WriteLine(Host.Screen());
}
