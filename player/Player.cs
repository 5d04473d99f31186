// The start: does the engine's part and no more. It builds the scene's objects as the game's scene
// holds them, runs frames, and takes typed lines from standard input until the input ends.
using System;
using System.Linq;
using System.Reflection;
using BrisanoInput;
using UnityEngine;

public static class Player
{
	private static readonly Type[] dialogs = { typeof(UIToastByBuy), typeof(UIToastByUI), typeof(PopUpBuyCoins), typeof(TutorialManager) };

	/// <summary>
	/// GameController with its dialogs, GlobalController, SDKManager, ClearPlayerPrefs and the two
	/// test screens. The dialogs start hidden; each public field of theirs is an object of its own.
	/// </summary>
	public static void BuildScene()
	{
		Component[] shown = dialogs.Select(type =>
		{
			GameObject go = new GameObject(type.Name);
			go.SetActive(false);
			Component dialog = go.AddComponent(type);
			foreach (FieldInfo field in type.GetFields().Where(f => typeof(Component).IsAssignableFrom(f.FieldType)))
				field.SetValue(dialog, new GameObject(type.Name + "." + field.Name).AddComponent(field.FieldType));
			return dialog;
		}).ToArray();
		new GameObject("GlobalController").AddComponent<GlobalController>();
		new GameObject("SDKManager").AddComponent<SDKManager>();
		GameController game = new GameObject("GameController").AddComponent<GameController>();
		game.uiToastByBuy = (UIToastByBuy)shown[0];
		game.uiToastByUI = (UIToastByUI)shown[1];
		game.popUpBuyCoins = (PopUpBuyCoins)shown[2];
		game.blackBG = new GameObject("blackBG");
		game.blackBG.SetActive(false);
		new GameObject("ClearPlayerPrefs").AddComponent<ClearPlayerPrefs>();
		new GameObject("DemoMain").AddComponent<DemoMain>();
		new GameObject("KTPlayDemo").AddComponent<KTPlayDemo>();
	}

	public static void Main()
	{
		BuildScene();
		Show();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Debug.last = null;
			try
			{
				Do(line.Trim());
				Show();
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	private static void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (Engine.Buttons.Contains(line))
			Engine.Click(line);
		else if (line == "drag")
			InputManager.DragStart(new Vector2(0f, 0f));
		else if (words.Length == 2 && words[0] == "wait")
			Engine.Run(float.Parse(words[1]));
		else if (words.Length < 2 || !Apply(words))
			Console.WriteLine("? " + line);
	}

	// NAME MEMBER [values]: a public member of the object NAME or of one of its components, else a
	// public static member of the class NAME.
	private static bool Apply(string[] words)
	{
		GameObject go = Engine.objects.FirstOrDefault(o => o.name == words[0]);
		string[] values = words.Skip(2).ToArray();
		if (go != null && go.GetComponents<Component>().Prepend<object>(go).Any(target => Member(target.GetType(), target, words[1], values)))
			return true;
		Type type = typeof(Player).Assembly.GetTypes().FirstOrDefault(t => t.Name == words[0]);
		return type != null && Member(type, null, words[1], values);
	}

	private static bool Member(Type type, object target, string name, string[] values)
	{
		BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
		MethodInfo method = type.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == values.Length);
		if (method != null)
		{
			object[] args = method.GetParameters().Select((p, i) => Convert.ChangeType(values[i], p.ParameterType)).ToArray();
			object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			if (method.ReturnType != typeof(void))
				Console.WriteLine(name + ": " + result);
			return true;
		}
		FieldInfo field = type.GetField(name, flags);
		if (field == null || values.Length > 1)
			return false;
		if (values.Length == 1)
			field.SetValue(target, Convert.ChangeType(values[0], field.FieldType));
		else
			Console.WriteLine(name + ": " + field.GetValue(target));
		return true;
	}

	// A second of frames, then what the player sees: buttons, labels and the open dialogs.
	private static void Show()
	{
		Engine.Run(1f);
		Console.WriteLine("buttons: " + string.Join(" | ", Engine.Buttons));
		foreach (string label in Engine.Labels.Where(l => l != string.Empty))
			Console.WriteLine("label: " + label);
		if (Time.timeScale == 0f)
			Console.WriteLine("(game paused)");
		foreach (Type type in dialogs)
		{
			Component dialog = GameObject.Find(type.Name)?.GetComponent<MonoBehaviour>();
			if (dialog == null)
				continue;
			var parts = type.GetFields().Select(f => (f.Name, part: f.GetValue(dialog) as Component)).Where(p => p.part != null && p.part.gameObject.activeSelf);
			Console.WriteLine(type.Name + ": " + string.Join(", ", parts.Select(p => p.Name + Describe(p.part))));
		}
	}

	private static string Describe(Component part) => part switch
	{
		TextMesh t => " \"" + t.text + "\"",
		tk2dTextMesh t => " \"" + t.text + "\"",
		Button b => b.isFlashing ? " (flashing)" : string.Empty,
		tk2dSprite s => " " + s.spriteName + "@" + s.transform.position,
		_ => string.Empty
	};
}
