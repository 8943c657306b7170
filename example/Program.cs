using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The host's part: loads the scene, calls Start, then carries out the typed lines, and after
// each prints every value in the scene that changed.
public static class Program
{
	public static void Main(string[] args)
	{
		Dictionary<string, int> given = args.Select(a => a.Split('=')).ToDictionary(a => a[0], a => int.Parse(a[1]));
		int Get(string key) => given.TryGetValue(key, out int value) ? value : 0;
		Tranformation script = Scene.Load(Get("hero"), Get("quest"), given.ContainsKey("car1") ? Get("car1") : null,
			given.ContainsKey("car2") ? Get("car2") : null, Get("carMission") == 1, Get("lastQuest") == 1);
		var before = Snapshot();
		Logged(Scene.Start);
		Report(before, Snapshot());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			before = Snapshot();
			if (!Run(script, line))
			{
				Console.WriteLine("unknown: " + line);
			}
			Report(before, Snapshot());
		}
	}

	// Carries out one typed line: `wait S`, or a public method of Tranformation with the name of
	// a scene object or three numbers as its argument. False when the line can't be carried out.
	public static bool Run(Tranformation script, string line)
	{
		string[] parts = line.Split(' ', 2);
		string argument = parts.Length > 1 ? parts[1] : "";
		if (parts[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			Engine.Pass(seconds);
			return true;
		}
		MethodInfo method = typeof(Tranformation).GetMethod(parts[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		ParameterInfo[] parameters = method?.GetParameters();
		object[] values;
		if (parameters == null)
		{
			return false;
		}
		else if (parameters.Length == 0 && argument == "")
		{
			values = new object[0];
		}
		else if (parameters.Length == 1 && parameters[0].ParameterType == typeof(GameObject))
		{
			values = new object[] { Engine.objects.FirstOrDefault(g => g.name == argument) };
		}
		else if (parameters.Length == 1 && parameters[0].ParameterType == typeof(Vector3))
		{
			float[] xyz = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries)
				.Select(n => float.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
			if (xyz.Length != 3 || xyz.Any(float.IsNaN))
			{
				return false;
			}
			values = new object[] { new Vector3(xyz[0], xyz[1], xyz[2]) };
		}
		else
		{
			return false;
		}
		if (values.Contains(null))
		{
			return false;
		}
		Logged(() => method.Invoke(script, values));
		return true;
	}

	// An exception that a handler lets out is printed, as the engine logs it, and the run goes on.
	static void Logged(Action action)
	{
		try
		{
			action();
		}
		catch (TargetInvocationException e)
		{
			Console.WriteLine(e.InnerException);
		}
	}

	// Every value in the scene, keyed by its owner and member, with the owner's path.
	static List<(object owner, string member, string path, string value)> Snapshot()
	{
		var values = new List<(object, string, string, string)>();
		foreach (GameObject g in Engine.objects)
		{
			string path = Path(g);
			values.Add((g, "active", path, Show(g.activeSelf)));
			values.Add((g, "position", path, Show(g.transform.position)));
			values.Add((g, "rotation", path, Show(g.transform.rotation)));
			values.Add((g, "tag", path, g.tag));
			foreach (Component c in g.GetComponents<Component>())
			{
				foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					values.Add((c, c.GetType().Name + "." + field.Name, path, Show(field.GetValue(c))));
				}
			}
		}
		return values;
	}

	static void Report(List<(object owner, string member, string path, string value)> before, List<(object owner, string member, string path, string value)> after)
	{
		var old = before.ToDictionary(v => (v.owner, v.member), v => v.value);
		var now = after.Select(v => (v.owner, v.member)).ToHashSet();
		foreach (var v in after)
		{
			string was = old.TryGetValue((v.owner, v.member), out string value) ? value : "-";
			if (was != v.value)
			{
				Console.WriteLine($"{v.path} {v.member}: {was} -> {v.value}");
			}
		}
		foreach (var v in before.Where(v => !now.Contains((v.owner, v.member))))
		{
			Console.WriteLine($"{v.path} {v.member}: {v.value} -> -");
		}
	}

	static string Show(object value)
	{
		switch (value)
		{
			case null:
				return "null";
			case UnityEngine.Object o:
				return o ? Path(o) : "null";
			case float f:
				return f.ToString(CultureInfo.InvariantCulture);
			case IEnumerable list when !(value is string):
				return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
			default:
				return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}

	static string Path(UnityEngine.Object o)
	{
		Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
