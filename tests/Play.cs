// What every test shares: a new game on a fixed seed whose log is captured, and short ways to
// read its panels and reach a level.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	readonly StringWriter m_Log = new StringWriter();
	readonly TextWriter m_Out = Console.Out;
	protected readonly Game game = new Game(7);

	protected Play() { Console.SetOut(m_Log); }
	/// <summary>A script that throws fails the test that drove it.</summary>
	public void Dispose()
	{
		Console.SetOut(m_Out);
		Assert.DoesNotContain("Exception in", Log);
	}

	protected string Log { get { return m_Log.ToString(); } }
	protected void Run(params string[] lines) { foreach (string l in lines) game.Run(l); }
	protected bool Active(string name) { return game.Find(name) != null; }
	/// <summary>The Text of that name under the active panel.</summary>
	protected string Label(string panel, string name) { return Under(game.Find(panel).transform, name).GetComponent<Text>().text; }

	static Transform Under(Transform t, string name)
	{
		if (t.name == name) return t;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform found = Under(t.GetChild(i), name);
			if (found != null) return found;
		}
		return null;
	}

	/// <summary>From the main menu through character select to level select.</summary>
	protected void OpenLevelSelect(int character)
	{
		game.Frame();
		Run("click Menu HideMainScreen", "wait 1");
		for (int i = 0; i < character; i++) Run("click Menu ChangeObject 1");
		Run("click Menu SelectClicked");
	}

	/// <summary>From the main menu through character and level select into a level.</summary>
	protected void StartLevel(int character = 0, int level = 0)
	{
		OpenLevelSelect(character);
		for (int i = 0; i < level; i++) Run("click Menu ChangeObject 1");
		Run("click Menu SelectClicked", "wait 0.5");
	}

	protected PlayerScript Player { get { return PlayerScript.instance; } }

	/// <summary>Puts a pooled or new copy of a prefab in a lane, dz ahead of the player.</summary>
	protected GameObject Ahead(GameObject go, int lane, float dz)
	{
		go.transform.position = new Vector3(GameManager.instance.lanePositions[lane], 0, Player.transform.position.z + dz);
		go.SetActive(true);
		return go;
	}

	protected void WaitFor(Func<bool> done, float seconds = 30)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++) game.Frame();
		Assert.True(done());
	}
}
