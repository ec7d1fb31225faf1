// The example host: plays the engine's part for the game's scripts. It registers a builder for
// each level, starts level 0 and runs the commands typed on standard input (see README).
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Levels.Register();
		Engine.Start(0);
		string line;
		while ((line = Console.ReadLine()) != null)
			Host.Command(line);
	}
}
