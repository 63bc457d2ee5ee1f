// The host's part: `dotnet run --project example [--prefs FILE] [--seed N]` starts the menu and
// reads one command a line from standard input (see the README).
using System;
using UnityEngine;

string prefs = "prefs.txt";
int seed = 1;
for (int i = 0; i + 1 < args.Length; i += 2)
{
	if (args[i] == "--prefs") prefs = args[i + 1];
	else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
}
Game.Start(prefs, seed);
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
	string output = Game.Run(line);
	if (output.Length > 0) Console.WriteLine(output);
}
