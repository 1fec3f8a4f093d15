// Test helper: starts the game as a fresh install or a relaunch, through the Player's own scenes and commands.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Launch
{
	/// <summary>A new process: every static of the game and the stand-ins back to its start value.</summary>
	public static void Relaunch(string scene = "MainMenu")
	{
		foreach (Assembly a in new[] { typeof(ButtonFunctions).Assembly, typeof(Engine).Assembly })
			foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters && t.TypeInitializer != null))
				t.TypeInitializer.Invoke(null, null);
		Scenes.Register();
		Engine.Reset();
		if (scene != null) Engine.LoadScene(scene);
	}

	/// <summary>A new install: nothing saved, no Facebook login.</summary>
	public static void FreshInstall(string scene = "MainMenu")
	{
		PlayerPrefs.DeleteAll();
		System.IO.File.Delete("facebook.json");
		Relaunch(scene);
	}

	public static void Run(params string[] lines)
	{
		foreach (string line in lines) Assert.True(Commands.Run(line), line);
	}

	public static GameObject Find(string name) => Engine.FindAny(name);
	public static T Get<T>(string name) => Engine.FindAny(name).GetComponent<T>();
}
