// The Player: the host program that plays the engine's part. It registers the scenes and prefabs, loads the
// first scene and runs the commands read from standard input (see README).
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while ((line = Console.ReadLine()) != null)
			Commands.Run(line);
	}
}
