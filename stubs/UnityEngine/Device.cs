// Stand-in for the Unity engine's view of the phone: time, randomness, logging, screen, gyroscope,
// taps, cameras, sound, links and saved settings, as the host sets them; what the player would see
// or hear is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = 1f / 60f;
		public static float time;
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random ();
		public static float Range (float min, float max) => min + (float)source.NextDouble () * (max - min);
		public static int Range (int min, int max) => source.Next (min, max);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Screen
	{
		public static int width = 1080, height = 1920;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static bool supportsGyroscope = true;
	}

	public class Gyroscope
	{
		public Vector3 gravity, rotationRateUnbiased;
		public bool enabled;
	}

	public static class Input
	{
		public static readonly Gyroscope gyro = new Gyroscope ();
		internal static bool tapped;

		// The host's tap: mouse button 0 is down for the next frame.
		public static void Tap () => tapped = true;
		public static bool GetMouseButtonDown (int button) => button == 0 && tapped;
	}

	public static class Application
	{
		public static void OpenURL (string url) => Console.WriteLine ("open " + url);
	}

	// Kept in a file, so that the next launch reads them; a test points path elsewhere.
	public static class PlayerPrefs
	{
		static string file = "playerprefs.txt";
		static Dictionary<string, int> values;

		public static string path {
			get => file;
			set { file = value; values = null; }
		}

		static Dictionary<string, int> Values => values ??= File.Exists (file)
			? File.ReadAllLines (file).Select (line => line.Split ('=')).ToDictionary (pair => pair [0], pair => int.Parse (pair [1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key) => Values.TryGetValue (key, out int value) ? value : 0;

		public static void SetInt (string key, int value)
		{
			Values [key] = value;
			File.WriteAllLines (file, Values.Select (pair => pair.Key + "=" + pair.Value));
		}
	}

	public class AudioSource : Component
	{
		public void Play () => Console.WriteLine ("sound: " + gameObject.name);
	}

	// The renderer is not rebuilt, so animations and particles show nothing.
	public class Animator : Component
	{
		public void SetTrigger (string name) { }
	}

	public class ParticleSystem : Component
	{
		public void Play () { }
	}

	public class CanvasRenderer : Component
	{
		float alpha = 1f;
		public void SetAlpha (float alpha) => this.alpha = alpha;
		public float GetAlpha () => alpha;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	// A camera of the phone, as the host sets it; rotationAngle and verticallyMirrored are what its
	// picture reports.
	public struct WebCamDevice
	{
		public string name;
		public bool isFrontFacing, verticallyMirrored;
		public int rotationAngle;
	}

	public class WebCamTexture : Texture
	{
		public static WebCamDevice[] devices = new WebCamDevice[0];
		readonly WebCamDevice device;
		public bool isPlaying;

		public WebCamTexture (string deviceName, int requestedWidth, int requestedHeight)
		{
			device = devices.First (d => d.name == deviceName);
			name = deviceName;
			width = requestedWidth;
			height = requestedHeight;
		}

		public int videoRotationAngle => device.rotationAngle;
		public bool videoVerticallyMirrored => device.verticallyMirrored;
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}
}
