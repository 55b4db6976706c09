// Stand-in for the Unity engine's smaller UnityEngine classes (no engine here): PlayerPrefs (in memory), Time, Input,
// Screen, Camera, Application, Debug, Handheld, Animator, ParticleSystem, AudioSource, AudioClip, renderers,
// Texture2D (a blank PNG: nothing is drawn here), the inspector attributes and UnityEngine.Rendering.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void Save() { }
		public static void DeleteAll() => prefs.Clear();

		/// <summary>Host: every key and value, sorted by key, one `key = value` a line.</summary>
		public static string Dump()
		{
			var s = new StringBuilder();
			foreach (var p in prefs) s.Append(p.Key).Append(" = ").Append(Convert.ToString(p.Value, CultureInfo.InvariantCulture)).Append('\n');
			return s.ToString().TrimEnd('\n');
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	/// <summary>An orthographic camera: pixels map to world units through its position and orthographicSize.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		public static Camera main => Array.Find(FindObjectsOfType<Camera>(), c => c.live && c.tag == "MainCamera");

		float UnitsPerPixel => 2 * orthographicSize / Screen.height;

		public Ray ScreenPointToRay(Vector3 pos)
		{
			var c = transform.position;
			return new Ray(new Vector3(c.x + (pos.x - Screen.width / 2f) * UnitsPerPixel, c.y + (pos.y - Screen.height / 2f) * UnitsPerPixel, c.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var c = transform.position;
			return new Vector3((position.x - c.x) / UnitsPerPixel + Screen.width / 2f, (position.y - c.y) / UnitsPerPixel + Screen.height / 2f, position.z - c.z);
		}
	}

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string temporaryCachePath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-cache")).FullName;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class Handheld
	{
		/// <summary>Test hook: the number of Vibrate calls since the engine's reset.</summary>
		public static int VibrateCount;
		public static void Vibrate() => VibrateCount++;
	}

	/// <summary>No animation runs; the parameters set last stay readable.</summary>
	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public string LastTrigger;
		public void SetTrigger(string name) => LastTrigger = name;
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
	}

	/// <summary>A system plays from Play; one that does not loop stops a second (scaled time) later.</summary>
	public class ParticleSystem : Component
	{
		public bool loop = true;
		bool playing;
		double start;
		public bool isStopped => !playing || !loop && Engine.now >= start + 1 - Engine.Eps;
		public void Play() { playing = true; start = Engine.now; }
	}

	/// <summary>Nothing is heard: Play keeps isPlaying true until Stop.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) { }
	}

	/// <summary>A blank placeholder sound with a name.</summary>
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public int sortingOrder;
	}

	public enum TextureFormat { RGB24 = 3 }

	/// <summary>Nothing is rendered: ReadPixels reads black and EncodeToPNG gives a black PNG of the texture's size.</summary>
	public class Texture2D : Object
	{
		readonly int width, height;
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { this.width = width; this.height = height; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var zipped = new MemoryStream();
			using (var z = new ZLibStream(zipped, CompressionLevel.Optimal)) z.Write(new byte[(1 + 3 * width) * height]);
			var header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8; // bits per sample
			header[9] = 2; // RGB
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", zipped.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		// Length, type, data, then the CRC-32 of type and data.
		static void Chunk(Stream png, string type, byte[] data)
		{
			var b = new byte[data.Length + 12];
			BinaryPrimitives.WriteInt32BigEndian(b, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
			data.CopyTo(b, 8);
			uint crc = ~0u;
			for (int i = 4; i < b.Length - 4; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1));
			}
			BinaryPrimitives.WriteUInt32BigEndian(b.AsSpan(b.Length - 4), ~crc);
			png.Write(b);
		}
	}

	public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.Rendering
{
	// The scripts import this namespace without using it.
	public enum ShadowCastingMode { Off, On }
}
