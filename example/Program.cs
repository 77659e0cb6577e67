// The example: the host's part that Unity plays for a build of the game. It registers the scenes,
// loads the title screen, then turns each typed line into input, a click or frames and prints
// the screen. See README.md.
using System;

Host.Start();
Console.WriteLine(Host.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    Console.WriteLine(Host.Command(line));
}
