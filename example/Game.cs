// The start: registers and loads the scenes, runs frames of 1/60 s and turns typed commands into
// the input, button clicks and focus changes that a phone would send.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game
{
	public const float Step = 1f / 60;
	static readonly Vector2 Centre = new Vector2(400, 300);

	public static void Main(string[] args)
	{
		Game game = new Game(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
		game.Frame();
		string line;
		while (!Application.isQuitRequested && (line = Console.ReadLine()) != null)
			game.Run(line);
	}

	/// <summary>A new run: fresh settings, the scenes registered and the main menu loading at the first frame.</summary>
	public Game(int seed)
	{
		Host.Reset();
		UnityEngine.Random.InitState(seed);
		Scenes.Register();
		SceneManager.LoadScene(0);
	}

	public void Frame() { Host.Frame(Step); }

	public void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Step) && !Application.isQuitRequested; i++) Frame();
	}

	/// <summary>The active object of that name, or null.</summary>
	public GameObject Find(string name) { return Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

	/// <summary>Runs one command line; an unknown command is reported.</summary>
	public void Run(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		try
		{
			switch (w[0])
			{
			case "wait": Wait(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "key": Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Frame(); break;
			case "drag": Drag(Direction(w[1])); break;
			case "swipe": Swipe(Direction(w[1])); break;
			case "click": Click(w[1], w[2], w.Length > 3 ? w[3] : null); break;
			case "pause": Host.Pause(true); Frame(); break;
			case "resume": Host.Pause(false); Frame(); break;
			case "show": Console.Write(Show()); break;
			default: Console.WriteLine("unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			Console.WriteLine("bad command: " + line);
		}
	}

	static Vector2 Direction(string name)
	{
		switch (name)
		{
		case "left": return new Vector2(-1, 0);
		case "right": return new Vector2(1, 0);
		case "up": return new Vector2(0, 1);
		case "down": return new Vector2(0, -1);
		}
		throw new ArgumentException(name);
	}

	/// <summary>A mouse press and, a frame later, its release 200 px away.</summary>
	public void Drag(Vector2 direction)
	{
		Input.mousePosition = Centre;
		Input.mouseDown = true;
		Frame();
		Input.mousePosition = Centre + direction * 200;
		Input.mouseUp = true;
		Frame();
	}

	/// <summary>A touch stroke of 200 px: began, moved and ended over three frames.</summary>
	public void Swipe(Vector2 direction)
	{
		TouchPhase[] phases = { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended };
		for (int i = 0; i < 3; i++)
		{
			Input.touches = new[] { new Touch { position = Centre + direction * (100 * i), phase = phases[i] } };
			Frame();
		}
	}

	/// <summary>What a UI button or an animation event does: calls the method on the scripts of the active object.</summary>
	public void Click(string objectName, string method, string arg = null)
	{
		GameObject target = Find(objectName);
		if (target == null) { Console.WriteLine("no active object " + objectName); return; }
		int number;
		bool flag;
		object value = arg == null ? null : int.TryParse(arg, out number) ? number : bool.TryParse(arg, out flag) ? (object)flag : Find(arg)?.GetComponent<Text>();
		if (arg != null && value == null) { Console.WriteLine("no active Text " + arg); return; }
		target.SendMessage(method, value);
		Frame();
	}

	/// <summary>The scene, the game state, the player, the active panels with their Texts, and the settings.</summary>
	public string Show()
	{
		StringBuilder s = new StringBuilder();
		Scene scene = SceneManager.GetActiveScene();
		s.AppendFormat("scene: {0} ({1}), time {2:F2} s\n", scene.name, scene.buildIndex, Time.time);
		if (PlayerScript.instance)
			s.AppendFormat("state: {0}, player: lane {1}, position {2}, speed {3}\n", GameManager.gameState, PlayerScript.instance.currentLane, PlayerScript.instance.transform.position, GameManager.instance.playerStartSpeed);
		foreach (GameObject root in Host.Objects.Where(o => o.transform.parent == null && o.transform is RectTransform))
			for (int i = 0; i < root.transform.childCount; i++)
			{
				GameObject panel = root.transform.GetChild(i).gameObject;
				if (panel.activeSelf)
					s.AppendFormat("panel {0}: {1}\n", panel.name, string.Join(", ", Texts(panel.transform)));
			}
		s.AppendFormat("prefs: {0}\n", string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
		return s.ToString();
	}

	static IEnumerable<string> Texts(Transform t)
	{
		Text text = t.GetComponent<Text>();
		if (text != null) yield return t.name + "=\"" + text.text.Replace("\n", " ").Trim() + "\"";
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf)
				foreach (string child in Texts(t.GetChild(i))) yield return child;
	}
}
