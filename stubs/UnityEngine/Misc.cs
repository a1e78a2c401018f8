// Stand-in for the rest of UnityEngine that the game calls: PlayerPrefs, audio, Animator, Debug, Resources, TextAsset, the attributes and SystemLanguage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Only some languages are listed, with numeric values other than Unity's, so a language stored
	/// as an int does not map across.
	/// </summary>
	public enum SystemLanguage
	{
		Unknown, English, Spanish, French, German, Italian, Portuguese, Dutch, Russian, Chinese, Japanese, Korean
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	// Kept in the file at FilePath (host-set): one key a line, "type<TAB>key<TAB>value", type i, f or s,
	// with backslash, tab, CR and LF escaped. Every change is written through.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string path;

		public static string FilePath
		{
			get { return path; }
			set { path = value; values = null; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (path == null || !File.Exists(path)) return values;
				foreach (string line in File.ReadAllLines(path))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string key = Unescape(p[1]), v = Unescape(p[2]);
					if (p[0] == "i" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i;
					else if (p[0] == "f" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) values[key] = f;
					else if (p[0] == "s") values[key] = v;
				}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'r' ? '\r' : c == 'n' ? '\n' : c);
			}
			return b.ToString();
		}

		static void Set(string key, object value) { Values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save()
		{
			// Without a FilePath nothing outlives the process, unlike Unity, which keeps
			// preferences on disk.
			if (path == null) return;
			File.WriteAllLines(path, Values.Select(p =>
			{
				string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string v = p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				return type + "\t" + Escape(p.Key) + "\t" + Escape(v);
			}));
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1;
		bool playing;
		float startTime;

		// A clip that starts while the listener is muted or paused is not heard.
		static void Announce(AudioClip c) { if (!ReferenceEquals(c, null) && AudioListener.volume > 0 && !AudioListener.pause) Engine.Print("sound: " + c.name); }

		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startTime < clip.length); } }
		public void Play() { playing = true; startTime = Time.time; Announce(clip); }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { Announce(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Announce(clip); }
		/// <summary>
		/// Only the announcement happens: no temporary object carrying an AudioSource is created,
		/// as Unity does.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Announce(clip); }
		protected internal override void OnInstantiated() { playing = false; }
	}

	public static class AudioListener
	{
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1;
	}

	public struct AnimatorStateInfo
	{
		internal string fullName;
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) { return name == fullName; }
	}

	// No controller asset: the current state is the bool parameter most recently set true that is still true
	// ("Idle" when none), and normalizedTime is the seconds spent in it (a 1 s clip).
	public class Animator : Behaviour
	{
		List<string> trueBools = new List<string>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		string state = "Idle";
		float stateStart = Time.time;

		public void SetBool(string name, bool value)
		{
			trueBools.Remove(name);
			if (value) trueBools.Add(name);
			string now = trueBools.Count > 0 ? trueBools[trueBools.Count - 1] : "Idle";
			if (now != state) { state = now; stateStart = Time.time; }
		}
		public void SetFloat(string name, float value) { floats[name] = value; }
		/// <summary>
		/// The hash is ignored and only the time in the current state restarts, whereas Unity
		/// switches to the state the hash names.
		/// </summary>
		public void Play(int stateNameHash) { stateStart = Time.time; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { fullName = "Base Layer." + state, normalizedTime = Time.time - stateStart };
		}
		protected internal override void OnInstantiated()
		{
			trueBools = new List<string>(trueBools);
			floats = new Dictionary<string, float>(floats);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Nothing is drawn, where Unity shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text = "") { this.text = text; }
		public string text { get; set; }
	}
}
