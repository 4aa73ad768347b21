// The start: does Unity's part for the game (registers the scenes built in code, runs frames, takes
// the player's input as typed commands, prints what the screen shows).
using System;
using System.IO;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = Path.Combine(Path.GetTempPath(), "game-data");
			int seed = 1;
			string lang = "English";
			for (int i = 0; i + 1 < args.Length; i += 2) {
				if (args[i] == "--data") data = args[i + 1];
				else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
				else if (args[i] == "--lang") lang = args[i + 1];
			}
			Directory.CreateDirectory(data);
			Shell shell = new Shell(data, seed, Console.Out, lang);
			string line;
			while ((line = Console.In.ReadLine()) != null) {
				if (!shell.Execute(line)) break;
			}
			return 0;
		}
	}
}
