// Stand-in for Unity's Application, Screen, Time, Debug, Resources and PlayerPrefs, and the host's
// part (Player): levels built in code, frames run on demand, clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>Stand-in only: registers a level, whose index is its place in the order of
		/// registration.</summary>
		public static void AddLevel(string name, Action build)
		{
			Engine.levels.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>Destroys every object and builds the level; the new objects wake after the build.
		/// Called during a frame, it happens at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			if (Engine.inFrame) Engine.pendingLoad = index;
			else Engine.Load(index);
		}

		public static void LoadLevel(string name)
		{
			LoadLevel(Engine.levels.FindIndex(l => l.Key == name));
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in Engine.behaviours.ToList()) Engine.Send(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity_persistent_data") : path;
			}
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return 0.02f * timeScale; } }
		public static float time { get { return (float)Engine.time; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Resources
	{
		/// <summary>A TextAsset of the file under Resources (beside the build) that path names, with
		/// or without its extension.</summary>
		public static Object Load(string path)
		{
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(root)) return null;
			foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
			{
				string rel = Path.GetRelativePath(root, file).Replace('\\', '/');
				string bare = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
				if (bare == path || rel == path)
				{
					return new TextAsset { name = Path.GetFileName(bare), text = File.ReadAllText(file) };
				}
			}
			return null;
		}

		/// <summary>Every live object of that type, the inactive ones too.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return Engine.Find(type, true);
		}
	}

	/// <summary>Kept in memory, read at first use from the file "prefs" in persistentDataPath and
	/// written there by Save. A key holds one value of one type.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null) values = Read();
				return values;
			}
		}

		static string PrefsFile { get { return Path.Combine(Application.persistentDataPath, "prefs"); } }

		public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { values = new Dictionary<string, object>(); }

		/// <summary>One line a key: its type (i, f or s), the key and the value, each escaped.</summary>
		public static void Save()
		{
			var lines = Values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape(p.Key) + "\t"
				+ Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(PrefsFile, lines);
		}

		static Dictionary<string, object> Read()
		{
			var read = new Dictionary<string, object>();
			if (!File.Exists(PrefsFile)) return read;
			foreach (string line in File.ReadAllLines(PrefsFile))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				if (parts[0] == "i") read[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (parts[0] == "f") read[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else read[key] = value;
			}
			return read;
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
	}

	/// <summary>Stand-in only: the host's part, which runs frames and clicks as a player.</summary>
	public static class Player
	{
		/// <summary>Each frame: pending Starts, one fixed step, mouse messages, Update, due Invokes and
		/// coroutines, LateUpdate, OnGUI, then the destroys and a pending level load.</summary>
		public static void Frame(int count = 1)
		{
			for (int i = 0; i < count; i++) OneFrame();
		}

		static void OneFrame()
		{
			Engine.inFrame = true;
			Engine.frame++;
			Engine.time += Time.deltaTime;
			Input.BeginFrame();
			foreach (MonoBehaviour mb in Engine.behaviours.ToList())
			{
				if (mb.live && !mb.started && !mb.destroyed)
				{
					mb.started = true;
					Engine.Send(mb, "Start");
				}
			}
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Physics2D.Step();
			}
			MouseMessages();
			Each("Update");
			Invokes.Run();
			Each("LateUpdate");
			Each("OnGUI");
			foreach (var d in Engine.destroys.Where(d => d.Value <= Engine.time + 1e-6).ToList())
			{
				Engine.destroys.Remove(d);
				Engine.DestroyNow(d.Key);
			}
			Input.EndFrame();
			Engine.inFrame = false;
			int load = Engine.pendingLoad;
			Engine.pendingLoad = -1;
			if (load >= 0) Engine.Load(load);
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in Engine.behaviours.ToList())
			{
				if (mb.live && mb.started && !mb.destroyed) Engine.Send(mb, message);
			}
		}

		static GameObject mouseTarget;

		/// <summary>OnMouseDown to the object whose enabled collider is under the mouse and nearest the
		/// camera, OnMouseUp to that same object.</summary>
		static void MouseMessages()
		{
			if (Input.GetMouseButtonDown(0))
			{
				mouseTarget = null;
				Camera cam = Camera.main;
				if (cam == null) return;
				Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				RaycastHit2D hit2D = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
				RaycastHit hit;
				Physics.Raycast(ray, out hit);
				if (hit2D.collider != null) mouseTarget = hit2D.collider.gameObject;
				if (hit.collider != null && (mouseTarget == null || hit.collider.transform.position.z < mouseTarget.transform.position.z)) mouseTarget = hit.collider.gameObject;
				Send(mouseTarget, "OnMouseDown");
			}
			if (Input.GetMouseButtonUp(0))
			{
				Send(mouseTarget, "OnMouseUp");
				mouseTarget = null;
			}
		}

		static void Send(GameObject target, string message)
		{
			if (target == null) return;
			foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>()) if (mb.live) Engine.Send(mb, message);
		}

		/// <summary>Moves the mouse onto the target's screen point, presses button 0, runs a frame,
		/// releases it and runs a frame.</summary>
		public static void Click(GameObject target)
		{
			Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
			Input.SetMouseButton(0, true);
			Frame();
			Input.SetMouseButton(0, false);
			Frame();
		}

		/// <summary>Clears objects, levels, invokes, time and input.</summary>
		public static void Reset()
		{
			Engine.Clear();
			Engine.levels.Clear();
			Engine.time = 0;
			Engine.frame = 0;
			Engine.inFrame = false;
			Time.timeScale = 1;
			Physics2D.Clear();
			Input.Clear();
			mouseTarget = null;
		}
	}
}
