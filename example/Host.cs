// The example host: does Unity's part for the game's scripts. It builds the scenes in code, runs
// the frames at a fixed step, feeds the device's input from commands and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static readonly string[] BuildList = {
		"Splash", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "Level8", "Level9", "Level10", "Menu"
	};

	/// Sets the device and loads the first scene.
	public static void Start(string scene, RuntimePlatform platform, SystemLanguage language, string prefsFile)
	{
		Engine.Reset();
		Engine.Step = 1f / 30;
		Application.platform = platform;
		Application.systemLanguage = language;
		PlayerPrefs.FilePath = prefsFile;
		Engine.BuildList = BuildList;
		Engine.SceneBuilder = Escenas.Build;
		Engine.LoadScene(scene);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Update();
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// Runs one command line; false when the run ends.
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "frames": Frames(int.Parse(w[1])); break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
			case "axis": Input.SetAxis(w[1], F(w[2])); break;
			case "click": Input.Click(F(w[1]), F(w[2])); break;
			case "touch": Input.SetTouch(int.Parse(w[1]), F(w[2]), F(w[3])); break;
			case "release": Input.ReleaseTouch(int.Parse(w[1])); break;
			case "gamepad": Input.SetGamepad(w[1] == "on"); break;
			case "tilt": Input.SetAcceleration(new Vector3(F(w[1]), F(w[2]), F(w[3]))); break;
			case "press":
				GameObject go = GameObject.Find(w[1]);
				if (go && go.GetComponent<Button>()) go.GetComponent<Button>().onClick.Invoke();
				else Engine.Print("no button " + w[1]);
				break;
			case "ad": AdmobAd.Instance().CloseInterstitial(); break;
			case "pause": Engine.SendToAll("OnApplicationPause", w[1] == "on"); break;
			case "screen": Screen_(); break;
			// The player closes the game: it gets OnApplicationQuit, as from Application.Quit.
			case "quit": Engine.SendToAll("OnApplicationQuit"); return false;
			default: Engine.Print("unknown command: " + line); break;
		}
		return !Engine.QuitRequested;
	}

	public static void Run(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null && Command(line)) { }
		// The end of input closes the game too.
		if (line == null && !Engine.QuitRequested) Command("quit");
	}

	static string V(Vector3 v) { return v.ToString(); }

	/// Prints what the screen shows: the frame's GUI draws, the cameras and lights, the renderers
	/// that an enabled camera sees and the texts.
	static void Screen_()
	{
		Engine.Print("screen " + Application.loadedLevelName + " frame " + Engine.Frame);
		foreach (GUI.Draw d in GUI.Draws)
			Engine.Print(string.Format(CultureInfo.InvariantCulture, "gui {0} ({1:0},{2:0},{3:0},{4:0}) {5} alpha {6:0.00}", d.Kind, d.Rect.x, d.Rect.y, d.Rect.width, d.Rect.height, d.Text, d.Alpha)
				+ (d.TextColor.HasValue ? " colour " + d.TextColor.Value : ""));
		Camera[] camaras = Engine.All<Camera>().Where(c => c.enabled).ToArray();
		foreach (Camera c in camaras) Engine.Print("camera " + c.gameObject.name + " " + V(c.transform.position) + " rotation " + V(c.transform.eulerAngles));
		foreach (Light l in Engine.All<Light>().Where(l => l.enabled)) Engine.Print(string.Format(CultureInfo.InvariantCulture, "light {0} intensity {1:0.00}", l.gameObject.name, l.intensity));
		foreach (Renderer r in Engine.All<Renderer>().Where(r => r.enabled && camaras.Any(c => Vector3.Distance(c.transform.position, r.transform.position) <= c.farClipPlane)))
			Engine.Print("renderer " + r.gameObject.name + " " + V(r.transform.position) + " [" + string.Join(", ", r.materials.Select(m => m.name)) + "] colours " + string.Join(" ", r.materials.Select(m => m.color)));
		foreach (TextMesh t in Engine.All<TextMesh>()) Engine.Print("text " + t.gameObject.name + ": " + t.text);
		foreach (GUIText t in Engine.All<GUIText>().Where(t => t.enabled)) Engine.Print("guitext " + t.gameObject.name + ": " + t.text);
		foreach (Text t in Engine.All<Text>()) Engine.Print("ui " + t.gameObject.name + ": " + t.text);
	}
}
