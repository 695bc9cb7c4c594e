using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a scene the way the example does, from a fresh start: the engine's state is static.
/// </summary>
public abstract class Play
{
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Builds the scene; before sees its controller ahead of the first frame.
	/// </summary>
	protected GameObject Start(bool tutorial, int seed = 1, Action<GameObject> before = null)
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(seed);
		PlayGamesPlatform.Instance.localUser.authenticated = false;
		Console.SetOut(output);
		Console.SetError(output);
		Program.Load(tutorial);
		GameObject controller = Engine.Find("controller");
		before?.Invoke(controller);
		Do("wait 0.02");
		return controller;
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(command);
	}

	protected string Out => output.ToString();

	/// <summary>
	/// How many printed lines read exactly line.
	/// </summary>
	protected int Lines(string line) => Out.Split('\n').Count(l => l.Trim() == line);

	protected static GameObject Find(string name) => Engine.Find(name);

	/// <summary>
	/// A full charge and release on the play area, then time for the block to fly clear.
	/// </summary>
	protected static void Drop(int button) => Do("tap Cb" + button, "touch 540 1200", "wait 1.2", "lift", "wait 0.5");

	protected static Color Html(string html)
	{
		ColorUtility.TryParseHtmlString(html, out Color c);
		return c;
	}
}
