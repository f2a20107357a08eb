using System;

// The start: plays the engine player's part. Builds scene 0, then runs one command a line from
// standard input until quit or the end of input, printing what happened after each.
public static class Program
{
	public static int Main(string[] args)
	{
		Host host = new Host(args);
		Console.Write(host.Output());
		string line;
		while (!host.Ended && (line = Console.ReadLine()) != null)
		{
			Console.Write(host.Run(line));
		}
		host.End();
		return 0;
	}
}
