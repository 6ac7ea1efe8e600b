// Stand-in for Unity's resources, saved preferences, platform, sound and animation: Resources,
// PlayerPrefs, Application, Handheld, AudioClip, AudioSource, AudioListener, Animator, Animation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	/// <summary>Reads Resources/ beside the program: path.png for a Sprite, path.wav for an AudioClip.</summary>
	public static class Resources {
		public static T Load<T>(string path) where T : Object {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png")) {
				byte[] png = File.ReadAllBytes(file + ".png");
				// The PNG header holds width and height as big-endian ints at bytes 16 and 20.
				int w = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
				int h = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
				return new Sprite(name, new Vector2(w / 100f, h / 100f)) as T;
			}
			if (typeof(T) == typeof(AudioClip) && File.Exists(file + ".wav")) return new AudioClip { name = name } as T;
			return null;
		}
	}

	/// <summary>Kept in a file: read on first use, written by Save.</summary>
	public static class PlayerPrefs {
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		/// <summary>The host's: where the preferences live (tests use their own file).</summary>
		public static void Open(string path) {
			file = path;
			values = null;
		}
		static Dictionary<string, int> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application {
		/// <summary>The phone the game is made for.</summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public static class Handheld {
		public static void Vibrate() => Console.WriteLine("Vibrate");
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	/// <summary>
	/// Keeps its parameters. Where a clip ends in an event (endEvent, after clipLength seconds of
	/// scaled time), the host names it and it is sent to the object's behaviours.
	/// </summary>
	public class Animator : MonoBehaviour {
		public string endEvent;
		public float clipLength;
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetBool(string name, bool value) => parameters[name] = value;

		void Start() {
			if (endEvent != null) Invoke(nameof(ClipEnded), clipLength);
		}
		void ClipEnded() => gameObject.SendMessage(endEvent);
		internal override void Cloned() => parameters = new Dictionary<string, object>(parameters);
	}

	public class Animation : Behaviour { }
}
