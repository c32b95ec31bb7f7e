// Plays Unity's part for the game's scripts: loads the scenes, runs frames, and turns typed commands,
// one a line, into button presses, clicks and the Inspector's settings. README.md lists the commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class host
{
	public static void Main()
	{
		start();
		run(Console.In);
	}

	public static void start()
	{
		scenes.register();
		SceneManager.LoadScene(0);
	}

	public static void run(TextReader input)
	{
		for (string line; (line = input.ReadLine()) != null;)
			try { execute(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) { Debug.Log(e.Message); }
	}

	public static void execute(params string[] w)
	{
		switch (w.FirstOrDefault())
		{
			case null: return;
			case "frames":
				for (int i = int.Parse(w[1]); i > 0; i--)
					Engine.frame();
				return;
			case "click":
				Input.mousePosition = new Vector3(number(w[1]), number(w[2]), 0);
				Input.mouse_down = true;
				Engine.frame();
				return;
			case "set": set(w[1].Split('.'), w[2]); return;
			case "show": show(); return;
			case "prefs":
				foreach (var p in PlayerPrefs.saved)
					Debug.Log(p.Key + " = " + p.Value);
				return;
			case "load": SceneManager.LoadScene(w[1]); return;
		}
		var target = find(w[0]);
		if (w[1] == "SetActive")
		{
			target.SetActive(bool.Parse(w[2]));
			return;
		}
		var c = target.GetComponents<Component>().FirstOrDefault(x => x.GetType().GetMethod(w[1]) != null)
			?? throw new ArgumentException(w[0] + " has no " + w[1]);
		var type = c.GetType().GetMethod(w[1]).GetParameters().FirstOrDefault()?.ParameterType;
		Engine.call(c, w[1], type == null ? null : value(w[2], type));
	}

	static float number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	// The active object of that name, else an inactive one.
	static GameObject find(string name) =>
		Engine.objects.OrderBy(g => !g.activeInHierarchy).FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);

	static object value(string s, Type type) =>
		type == typeof(GameObject) ? find(s)
		: typeof(Component).IsAssignableFrom(type) ? find(s).GetComponents<Component>().First(type.IsInstanceOfType)
		: type.IsEnum ? Enum.Parse(type, s)
		: Convert.ChangeType(s, type, CultureInfo.InvariantCulture);

	// A static field, or the field on that class's component in the scene; of the engine, only Application.
	static void set(string[] path, string v)
	{
		var type = path[0] == "Application" ? typeof(Application) : typeof(GameManager).Assembly.GetType(path[0]);
		var field = type.GetField(path[1]);
		field.SetValue(field.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type), value(v, field.FieldType));
	}

	static void show()
	{
		foreach (var g in Engine.objects.Where(g => g.activeInHierarchy).ToArray())
		{
			var text = g.GetComponent<Text>();
			var image = g.GetComponent<Image>();
			Debug.Log(g.name + (text != null ? ": " + text.text
				: image != null ? ": fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)
				: g.transform.position.magnitude > 0 ? " at " + g.transform.position : ""));
		}
	}
}
