// Starts the game in the example host:
//   dotnet run --project example -- [Scene] [--platform NAME] [--language NAME] [--prefs FILE]
// then reads one command a line from standard input (see README).
using System;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string scene = "Splash", prefs = "playerprefs.txt";
		RuntimePlatform platform = RuntimePlatform.Android;
		SystemLanguage language = SystemLanguage.English;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--platform") platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i], true);
			else if (args[i] == "--language") language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[++i], true);
			else if (args[i] == "--prefs") prefs = args[++i];
			else scene = args[i];
		}
		Host.Start(scene, platform, language, prefs);
		Host.Run(Console.In);
		return 0;
	}
}
