// The Player's commands, one a line: they drive the engine as a player's taps, keys and waits do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>
	/// Parses with the invariant culture, so "0.5" reads the same on any machine locale; a
	/// malformed number throws.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// Splits a line into words at whitespace outside double quotes, and stops at an unquoted #.
	/// For example, send "Main Camera" Foo # note gives send, Main Camera and Foo.
	/// </summary>
	static List<string> Split(string line)
	{
		var parts = new List<string>();
		var word = new StringBuilder();
		// any marks that a word has begun, even an empty quoted one, so "" still yields an empty
		// argument.
		bool quoted = false, any = false;
		foreach (char c in line)
		{
			// Quotes are dropped and only switch quoting on and off, so a quote in mid-word joins
			// the pieces.
			if (c == '"') { quoted = !quoted; any = true; }
			else if (c == '#' && !quoted) break;
			else if (char.IsWhiteSpace(c) && !quoted) { if (any) parts.Add(word.ToString()); word.Clear(); any = false; }
			else { word.Append(c); any = true; }
		}
		// The loop adds a word only at whitespace, so the last word is added here.
		if (any) parts.Add(word.ToString());
		return parts;
	}

	/// <summary>
	/// GameObject.Find sees active objects only; when none matches, the miss is printed and the
	/// command does nothing.
	/// </summary>
	static GameObject Found(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null) Console.WriteLine("no active object " + name);
		return g;
	}

	/// <summary>Runs one command line; returns false when the line is not a known command.</summary>
	public static bool Run(string line)
	{
		List<string> a = Split(line);
		// Blank or comment-only lines count as known commands and do nothing.
		if (a.Count == 0) return true;
		GameObject g;
		switch (a[0])
		{
			// Commands read their arguments by position; a missing one throws
			// ArgumentOutOfRangeException.
			case "wait": Engine.RunSeconds(Number(a[1])); break;
			case "frames": Engine.RunFrames(int.Parse(a[1])); break;
			case "send":
				// An optional fourth word is passed to the message as its argument; otherwise null
				// is passed.
				if ((g = Found(a[1])) != null) g.SendMessage(a[2], a.Count > 3 ? a[3] : null);
				break;
			case "click":
				if ((g = Found(a[1])) != null) g.GetComponent<Button>().onClick.Invoke();
				break;
			case "set":
				if ((g = Found(a[1])) == null) break;
				// A slider takes a number; any other object's Toggle takes a word that bool.Parse
				// accepts, true or false.
				if (g.GetComponent<Slider>() != null) g.GetComponent<Slider>().value = Number(a[2]);
				else g.GetComponent<Toggle>().isOn = bool.Parse(a[2]);
				break;
			// Any second word other than "down" releases the key.
			case "key": Input.SetKey(a[1], a[2] == "down"); break;
			case "axis": Input.SetAxis(a[1], Number(a[2])); break;
			// The phase name is matched ignoring case, so "began" parses; the two numbers follow
			// as x and y.
			case "touch": Input.AddTouch(Enum.Parse<TouchPhase>(a[1], true), Number(a[2]), Number(a[3])); break;
			case "accel": Input.acceleration = new Vector3(Number(a[1]), Number(a[2]), Number(a[3])); break;
			case "show": Console.WriteLine(Show(a[1])); break;
			case "prefs":
				foreach (var kv in PlayerPrefs.All) Console.WriteLine(kv.Key + "=" + kv.Value);
				break;
			case "load": Engine.LoadScene(a[1]); break;
			default: Console.WriteLine("unknown command: " + line); return false;
		}
		return true;
	}

	/// <summary>One line: the name, then key=value pairs for what the object has.</summary>
	public static string Show(string name)
	{
		GameObject g = Engine.FindAny(name);
		if (g == null) return name + " not found";
		var s = new StringBuilder(g.name);
		s.Append(" active=").Append(g.activeInHierarchy);
		s.Append(" pos=").Append(g.transform.position).Append(" rot=").Append(g.transform.eulerAngles);
		if (g.GetComponent<Canvas>() != null) s.Append(" canvas=").Append(g.GetComponent<Canvas>().enabled);
		if (g.GetComponent<Text>() != null) s.Append(" text=\"").Append(g.GetComponent<Text>().text).Append('"');
		if (g.GetComponent<TextMesh>() != null) s.Append(" text=\"").Append(g.GetComponent<TextMesh>().text).Append('"');
		if (g.GetComponent<Image>() != null) s.Append(" fill=").Append(g.GetComponent<Image>().fillAmount.ToString(CultureInfo.InvariantCulture));
		if (g.GetComponent<Slider>() != null) s.Append(" value=").Append(g.GetComponent<Slider>().value.ToString(CultureInfo.InvariantCulture));
		if (g.GetComponent<Toggle>() != null) s.Append(" isOn=").Append(g.GetComponent<Toggle>().isOn);
		if (g.GetComponent<Selectable>() != null) s.Append(" interactable=").Append(g.GetComponent<Selectable>().interactable);
		// An Animator is shown in place of an Animation; a null state prints as "-".
		if (g.GetComponent<Animator>() != null) s.Append(" anim=").Append(g.GetComponent<Animator>().state ?? "-");
		else if (g.GetComponent<Animation>() != null) s.Append(" anim=").Append(g.GetComponent<Animation>().state ?? "-");
		AudioSource[] audio = g.GetComponents<AudioSource>();
		// One entry for each AudioSource, in GetComponents order, joined by commas.
		if (audio.Length > 0) s.Append(" plays=").Append(string.Join(",", audio.Select(x => x.plays)));
		if (g.GetComponent<Image>()?.sprite != null) s.Append(" sprite=").Append(g.GetComponent<Image>().sprite.name);
		return s.ToString();
	}
}
