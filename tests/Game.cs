using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// One run of the host on a fresh data folder and a fixed seed; Out collects what it prints.
	public sealed class Game
	{
		public readonly string Data;
		public readonly StringWriter Out = new StringWriter();
		public Shell Shell;

		public Game(int seed = 1, string data = null, string language = "English")
		{
			Data = data ?? Directory.CreateTempSubdirectory("game").FullName;
			Shell = new Shell(Data, seed, Out, language);
		}

		public Game Run(params string[] commands)
		{
			foreach (string c in commands) Shell.Execute(c);
			return this;
		}

		// What `look` prints now.
		public string Look()
		{
			int from = Out.GetStringBuilder().Length;
			Shell.Execute("look");
			return Out.ToString().Substring(from);
		}

		public int Pref(string name) { return PrefManager.instance.getIntValue(name); }
	}
}
