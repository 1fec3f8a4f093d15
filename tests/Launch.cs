// Test helper: starts the game as a fresh install or a relaunch, through the Player's own scenes and commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Launch
{
	/// <summary>The start values of every static field of the game and the stand-ins, taken before any test runs.</summary>
	static readonly List<(FieldInfo field, object value)> initial = new[] { typeof(ButtonFunctions).Assembly, typeof(Engine).Assembly }
		.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral).Select(f => (f, Copy(f.GetValue(null)))).ToList();

	// Taken at the first use of Launch, before a test changes anything.
	static Launch() { }

	static object Copy(object v) => v is Array a ? a.Clone() : v is ICollection c ? Activator.CreateInstance(c.GetType(), c) : v;

	/// <summary>A new process: every static of the game and the stand-ins back to its start value.</summary>
	public static void Relaunch(string scene = "MainMenu")
	{
		foreach (var (field, value) in initial)
		{
			if (!field.IsInitOnly) field.SetValue(null, Copy(value));
			else if (value is IDictionary d) { var now = (IDictionary)field.GetValue(null); now.Clear(); foreach (DictionaryEntry e in d) now.Add(e.Key, e.Value); }
			else if (value is IList l && !(value is Array)) { var now = (IList)field.GetValue(null); now.Clear(); foreach (object o in l) now.Add(o); }
		}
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

	/// <summary>Runs the commands and returns what the game printed meanwhile.</summary>
	public static string Printed(params string[] lines)
	{
		var output = new System.IO.StringWriter();
		System.IO.TextWriter console = Console.Out;
		Console.SetOut(output);
		try { Run(lines); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static GameObject Find(string name) => Engine.FindAny(name);
	public static T Get<T>(string name) => Engine.FindAny(name).GetComponent<T>();
}
