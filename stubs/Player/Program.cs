// Stands in for the Unity player: loads scene "Init", runs frames and plays the commands read from standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	static void Main(string[] args)
	{
		int data = Array.IndexOf(args, "--data");
		UnityPlayer.Start(data >= 0 ? args[data + 1] : Environment.CurrentDirectory);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
				continue;
			Console.WriteLine("> " + line);
			if (line == "quit")
				break;
			Execute(line);
		}
		UnityPlayer.Quit();
	}

	// one command, then one second of frames (the tests drive the game through this too)
	public static void Execute(string line)
	{
		try { Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
		catch (Exception e) { Console.WriteLine("exception: " + (e.InnerException ?? e)); }
		UnityPlayer.RunSeconds(1f);
	}

	static void Run(string[] cmd)
	{
		switch (cmd[0])
		{
			case "wait": UnityPlayer.RunSeconds(float.Parse(cmd[1], CultureInfo.InvariantCulture)); break;
			case "tap": Tap(cmd[1]); break;
			case "drop": Drop(int.Parse(cmd[1]), int.Parse(cmd[2]), int.Parse(cmd[3])); break;
			case "key": UnityPlayer.KeyDown(Enum.Parse<KeyCode>(cmd[1])); UnityPlayer.RunFrame(); break;
			case "show": foreach (GameObject root in UnityPlayer.RootObjects) Show(root.transform, 0); break;
			case "attach": new GameObject(cmd[1]).AddComponent(typeof(GameBlock).Assembly.GetType(cmd[1], true)); break;
			case "set": Set(cmd[1], string.Join(" ", cmd.Skip(2))); break;
			case "pause": UnityPlayer.Pause(true); break;
			case "resume": UnityPlayer.Pause(false); break;
			default: Console.WriteLine("error: unknown command " + cmd[0]); break;
		}
	}

	// the active components of every active object, parents before children
	public static IEnumerable<T> Active<T>() => UnityPlayer.RootObjects.SelectMany(o => o.GetComponentsInChildren<T>());

	static IEnumerable<Component> Active(string type) => Active<Component>().Where(c => c.GetType().Name == type);

	static FieldInfo Field(Type type, string name)
	{
		for (; type != null; type = type.BaseType)
		{
			FieldInfo f = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null)
				return f;
		}
		return null;
	}

	// tap Type[#n].field[i]: a Button, or the object holding one (looking does not add one)
	static void Tap(string arg)
	{
		Match m = Regex.Match(arg, @"^(\w+)(?:#(\d+))?\.(\w+)(?:\[(\d+)\])?$");
		Component owner = Active(m.Groups[1].Value).ElementAtOrDefault(m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0);
		FieldInfo field = owner == null ? null : Field(owner.GetType(), m.Groups[3].Value);
		object value = field?.GetValue(owner);
		if (m.Groups[4].Success)
			value = ((IList)value)[int.Parse(m.Groups[4].Value)];
		GameObject holder = value as GameObject ?? (value as Component)?.gameObject;
		Button button = holder?.GetComponents<Button>().FirstOrDefault();
		if (button == null)
			Console.WriteLine("error: no button at " + arg);
		else if (!button.gameObject.activeInHierarchy)
			Console.WriteLine("error: " + arg + " is not on screen");
		else
			button.onClick.Invoke();
	}

	// drop B X Y: the game puts the block at round(local / tile size), local following the pointer one to one
	static void Drop(int index, int x, int y)
	{
		GameBlock block = Active<GameBlock>()
			.LastOrDefault(b => b.GetBlockIndex == index && Field(typeof(GameBlock), "m_actionPointDown").GetValue(b) != null);
		if (block == null)
		{
			Console.WriteLine("error: no block " + index);
			return;
		}
		EventTrigger trigger = block.GetComponent<EventTrigger>();
		Camera camera = Camera.main;
		Vector3 from = block.transform.position;
		trigger.OnPointerDown(Pointer(camera, from));
		Vector3 local = block.transform.localPosition;
		Vector3 to = from + new Vector3(x * BaseData.map_tile_size_x - local.x, y * BaseData.map_tile_size_y - local.y, 0f);
		UnityPlayer.RunFrame();
		trigger.OnDrag(Pointer(camera, to));
		UnityPlayer.RunFrame();
		trigger.OnPointerUp(Pointer(camera, to));
	}

	static PointerEventData Pointer(Camera camera, Vector3 position) =>
		new PointerEventData(null) { position = position, pressEventCamera = camera };

	// set Type.field value
	static void Set(string arg, string text)
	{
		string[] parts = arg.Split('.');
		Component owner = Active(parts[0]).FirstOrDefault();
		FieldInfo field = owner == null ? null : Field(owner.GetType(), parts[1]);
		if (field == null)
		{
			Console.WriteLine("error: no field " + arg);
			return;
		}
		Type type = field.FieldType;
		field.SetValue(owner, type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture));
	}

	static void Show(Transform t, int depth)
	{
		GameObject o = t.gameObject;
		if (!o.activeInHierarchy)
			return;
		string line = new string(' ', depth * 2) + o.name;
		foreach (Component c in o.GetComponents<Component>())
		{
			if (c is Text text)
				line += " \"" + text.text.Replace("\n", "\\n") + "\"";
			else if (c is Image image && image.sprite != null)
				line += " <" + image.sprite.name + ">";
			else if (c is Button)
				line += " [button]";
			else if (c is Slider slider)
				line += " [slider " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) + "]";
			else if (c.GetType().Assembly == typeof(GameBlock).Assembly)
				line += " {" + c.GetType().Name + "}";
		}
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), depth + 1);
	}
}
