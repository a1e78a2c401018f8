// Test helper: starts the game afresh in the example host, as a new run of the program would,
// plays commands and keeps what the stand-in printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Juego
{
	public static readonly List<string> Salida = new List<string>();
	public static string Prefs;

	// The game's static fields as the program's launch leaves them.
	static readonly Dictionary<FieldInfo, object> Inicial = typeof(Main).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<"))
		.SelectMany(t => { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => f.GetValue(null));

	/// A new run: the game's static state as at launch, and a prefs file of its own unless one is given.
	public static void Iniciar(string escena, RuntimePlatform plataforma = RuntimePlatform.Android, SystemLanguage idioma = SystemLanguage.English, string prefs = null)
	{
		foreach (KeyValuePair<FieldInfo, object> f in Inicial) f.Key.SetValue(null, f.Value);
		Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs_" + Guid.NewGuid().ToString("N") + ".txt");
		// The last run's objects go quietly, as when the program was closed.
		Engine.Output = _ => { };
		Engine.Reset();
		Salida.Clear();
		Engine.Output = Salida.Add;
		Host.Start(escena, plataforma, idioma, Prefs);
	}

	/// Runs command lines (as on the example's standard input), separated by newlines or ';'.
	public static void Jugar(string comandos)
	{
		foreach (string linea in comandos.Split('\n', ';'))
			if (!Host.Command(linea)) break;
	}

	/// The robot at (x, y, z) and the camera behind it, as if it had walked there.
	public static void Poner(float x, float y, float z)
	{
		AManager.player.transform.position = new Vector3(x, y, z);
		Camera.main.transform.position = new Vector3(x, y + 5, z - 10);
	}

	public static List<string> Pantalla()
	{
		int desde = Salida.Count;
		Host.Command("screen");
		return Salida.Skip(desde).ToList();
	}

	/// No exception was printed during the run.
	public static void SinExcepciones()
	{
		Assert.DoesNotContain(Salida, l => l.StartsWith("Exception"));
	}
}
