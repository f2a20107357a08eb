using System;
using System.Collections.Generic;
using UnityEngine;

// The scene table by index (README, "Scenes"); each scene is built in its own file.
public static partial class Scenes
{
	static Dictionary<int, Action<int>> table = new Dictionary<int, Action<int>>();

	static bool Register(int first, int last, Action<int> builder)
	{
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
