// Stands in for Unity's platform services (Time, Debug, Application, Screen, PlayerPrefs, Input,
// Camera) and the attributes the scripts carry: plain, in memory; URLs and quitting go to the log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static readonly float deltaTime = 1f / 60;
		public static float time => Engine.frame_count * deltaTime;
	}

	public static class Debug
	{
		public static TextWriter output = Console.Out;
		public static void Log(object message) => output.WriteLine(message);
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
		public static void Quit() => Debug.Log("Quit");
	}

	public enum ScreenOrientation { LandscapeLeft }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
		public static ScreenOrientation orientation;
	}

	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => saved.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => saved[key] = value;
		public static string GetString(string key) => saved.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetString(string key, string value) => saved[key] = value;
		public static bool HasKey(string key) => saved.ContainsKey(key);
		public static void DeleteAll() => saved.Clear();
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		// Set by the host for the one frame of a click.
		public static bool mouse_down;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouse_down;
	}

	/// <summary>
	/// Looks straight down: a screen point (x, y) is the world point (x, z) under the camera.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
		public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, transform.position.y, position.y), new Vector3(0, -1, 0));
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class HideInInspector : Attribute { }
}
