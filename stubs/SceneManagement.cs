// Stands in for Unity's scene loading (SceneManager, Scene, AsyncOperation) and its yield
// instructions (WaitForSeconds, WWW). A background load climbs to exactly 0.9 and waits there for
// allowSceneActivation; WWW is a real HTTP GET through HttpClient, which honours http_proxy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation
	{
		public bool allowSceneActivation = true;
		public float progress;
		public bool isDone;
		internal int scene;
	}

	public class WWW
	{
		readonly Task request;
		public string text, error;
		public bool isDone => request.IsCompleted;

		public WWW(string url) => request = get(url);

		async Task get(string url)
		{
			try
			{
				using var client = new HttpClient();
				var response = await client.GetAsync(url);
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>
		/// The build's scenes, in build order; the host adds them.
		/// </summary>
		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static Scene active;
		static AsyncOperation pending;

		public static Scene GetActiveScene() => active;
		public static AsyncOperation LoadSceneAsync(string sceneName) => pending = new AsyncOperation { scene = index(sceneName) };
		static int index(string scene) => int.TryParse(scene, out int i) && i < scenes.Count ? i : scenes.FindIndex(s => s.name == scene);

		public static void LoadScene(string sceneName) => LoadScene(index(sceneName));

		/// <summary>
		/// Destroys the scene in play, builds the new one, then Awake and OnEnable for what is active,
		/// and OnLevelWasLoaded, but not for the first scene of the run.
		/// </summary>
		public static void LoadScene(int buildIndex)
		{
			foreach (var g in Engine.objects.ToArray())
				Object.Destroy(g);
			Engine.routines.Clear();
			pending = null;
			bool first = active.name == null;
			active = new Scene { name = scenes[buildIndex].name, buildIndex = buildIndex };
			Engine.loading = true;
			scenes[buildIndex].build();
			Engine.loading = false;
			foreach (var g in Engine.objects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToArray())
				Engine.enable(g);
			if (!first)
				foreach (var c in Engine.live())
					Engine.call(c, "OnLevelWasLoaded", buildIndex);
		}

		internal static void advance()
		{
			if (pending == null)
				return;
			if (pending.progress < 0.9f)
				pending.progress = Mathf.Min(pending.progress + 0.1f, 0.9f);
			else if (pending.allowSceneActivation)
			{
				var done = pending;
				LoadScene(done.scene);
				done.progress = 1;
				done.isDone = true;
			}
		}
	}
}
