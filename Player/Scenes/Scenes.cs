// Registers the game's four scenes and the prefabs its scripts load, as bare objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("Phase1", Phase1);
		Engine.RegisterScene("Phase1_End", Phase1_End);
		Engine.RegisterScene("Phase2", Phase2);
		RegisterPrefabs();
		Phase1Prefabs();
	}

	/// <summary>
	/// The product ids that a store button passes to Purchaser: the string constants of its handler that
	/// look like store ids, in the order the handler holds them. The scene sets Purchaser's inspector arrays
	/// from them, as the editor did.
	/// </summary>
	static IEnumerable<string> StoreIds(Type type, string method)
	{
		MethodInfo m = type.GetMethod(method);
		byte[] il = m.GetMethodBody().GetILAsByteArray();
		for (int i = 0; i + 4 < il.Length; i++)
			if (il[i] == 0x72) // ldstr
			{
				string s;
				try { s = m.Module.ResolveString(BitConverter.ToInt32(il, i + 1)); } catch (ArgumentException) { continue; }
				if (s.Count(c => c == '.') >= 3) yield return s;
			}
	}

	static string[] StoreIds(Type type, params string[] methods) => methods.SelectMany(m => StoreIds(type, m)).ToArray();
}
