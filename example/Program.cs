// The start program: builds the scene, then runs one typed command a line and prints the game's state.
using System;

Host.Build ();
Console.WriteLine (Host.Status ());
string line;
while ((line = Console.ReadLine ()) != null) {
	Console.WriteLine (Host.Command (line));
}
