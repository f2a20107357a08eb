using System;
using System.Collections.Generic;
using UnityEngine;

// The scene table by index (README, "Scenes"); each scene is built in its own file.
public static partial class Scenes
{
	// Made by the first Register: the scene files' static fields run in file order, some before this one.
	static Dictionary<int, Action<int>> table;

	static bool Register(int first, int last, Action<int> builder)
	{
		if (table == null) table = new Dictionary<int, Action<int>>();
		for (int i = first; i <= last; i++) table[i] = builder;
		return true;
	}

	public static void Make(int n)
	{
		Action<int> builder;
		if (table.TryGetValue(n, out builder)) builder(n);
		else Engine.output.Add("scene " + n + " is empty");
	}
}
