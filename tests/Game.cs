using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as a user does: a host on its own prefs file, commands, and what they printed.
public class Game
{
	public readonly Host Host;
	public readonly string PrefsFile;
	public string Printed;

	public Game(string prefs = "", params string[] options)
	{
		PrefsFile = Path.GetTempFileName();
		File.WriteAllText(PrefsFile, prefs);
		string[] args = new string[options.Length + 2];
		args[0] = "--prefs";
		args[1] = PrefsFile;
		options.CopyTo(args, 2);
		Host = new Host(args);
		Printed = Host.Output();
	}

	// Runs the commands, one a line, and returns what they printed.
	public string Run(params string[] commands)
	{
		string printed = "";
		foreach (string c in commands) printed += Host.Run(c);
		Printed += printed;
		return printed;
	}

	public static GameObject Find(string path) { return Host.Find(path); }
}
