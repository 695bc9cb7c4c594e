/*
 * Reads text commands from standard input and drives the game or tutorial scene with them,
 * printing one status line after each. Main builds the scene through Load, which remembers which
 * kind it built in tutorialScene and its controller object. ScreenLine reads both of those later.
 * Run turns each command into input state or an action, then steps the engine through Frames.
 * Frames hands any action only to the first frame it runs.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game: builds the game or the tutorial scene, runs its frames and
/// hands it the typed input, one command a line, printing the screen after each.
/// </summary>
public static class Program
{
	/// <summary>
	/// Every frame lasts this long, so "wait 0.5" runs 0.5 / (1/60) = 30 frames.
	/// </summary>
	const float frame = 1 / 60f;
	static bool tutorialScene;
	static GameObject controller;

	public static void Main(string[] args)
	{
		Load(args.Length > 0 && args[0] == "tutorial");
		// Load only builds the scene, so this frame is what calls each script's Start before the
		// first screen line.
		Frames(1);
		Console.WriteLine(ScreenLine());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#"))
				continue;
			Run(line);
			Console.WriteLine(ScreenLine());
		}
	}

	/// <summary>
	/// Builds the scene; it starts with the next frame.
	/// </summary>
	public static void Load(bool tutorial)
	{
		tutorialScene = tutorial;
		controller = tutorial ? Scenes.Tutorial() : Scenes.Game();
	}

	public static void Run(string command)
	{
		string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Every word after the first becomes a number, and one that fails to parse becomes NaN so
		// the guards below reject it: "touch 10 x" gives [10, NaN], point is false and the command
		// falls to default.
		float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
		bool point = n.Length == 2 && !n.Any(float.IsNaN);
		switch (w[0])
		{
			case "touch" when point:
				Input.finger = new Vector2(n[0], n[1]);
				Frames(1);
				break;
			case "lift" when n.Length == 0:
				Input.finger = null;
				Frames(1);
				break;
			case "press" when point:
				Input.mouseHeld = true;
				Input.mousePosition = new Vector3(n[0], n[1], 0);
				Frames(1);
				break;
			case "release" when n.Length == 0:
				Input.mouseHeld = false;
				Frames(1);
				break;
			case "wait" when n.Length == 1 && n[0] >= 0:
				// Rounding makes "wait 0.1" six frames, while "wait 0" runs none.
				Frames((int)Math.Round(n[0] / frame));
				break;
			case "tap" when w.Length == 2:
				// Takes the first behaviour, in scene order, that has a public parameterless
				// method of that name. The call runs as the frame's host event, after FixedUpdate
				// and the physics step and before Update.
				MonoBehaviour b = Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(x => x.GetType().GetMethod(w[1], Type.EmptyTypes) != null);
				if (b == null)
					Console.WriteLine("nothing in the scene has " + w[1]);
				else
					Frames(1, () => b.GetType().GetMethod(w[1], Type.EmptyTypes).Invoke(b, null));
				break;
			case "point" when w.Length == 3 && Engine.Find(w[1]) != null && "enter exit down up".Split(' ').Contains(w[2]):
				// One empty event object is shared by every handler on the named object.
				PointerEventData e = new PointerEventData();
				Frames(1, () =>
				{
					foreach (MonoBehaviour h in Engine.Find(w[1]).GetComponents<MonoBehaviour>())
					{
						if (w[2] == "enter")
							(h as IPointerEnterHandler)?.OnPointerEnter(e);
						if (w[2] == "exit")
							(h as IPointerExitHandler)?.OnPointerExit(e);
						if (w[2] == "down")
							(h as IPointerDownHandler)?.OnPointerDown(e);
						if (w[2] == "up")
							(h as IPointerUpHandler)?.OnPointerUp(e);
					}
				});
				break;
			case "look" when w.Length == 2 && Engine.Find(w[1]) != null:
				Console.WriteLine(Look(Engine.Find(w[1])));
				break;
			case "restart" when n.Length == 0:
				// Load rebuilds the same kind of scene, and the frame after it runs the new
				// scripts' Start.
				SceneManager.LoadScene(tutorialScene ? "Tutorial" : "Game");
				Load(tutorialScene);
				Frames(1);
				break;
			default:
				Console.WriteLine("unknown or malformed command: " + command);
				break;
		}
	}

	static void Frames(int count, Action events = null)
	{
		// Only the first frame receives the events, so an action passed here runs once however
		// many frames follow.
		for (int i = 0; i < count; i++)
			Engine.Frame(frame, i == 0 ? events : null);
	}

	static string Look(GameObject go)
	{
		string s = go.name + ": " + (go.activeInHierarchy ? "active" : "inactive");
		// The second test drops a component that converts to false, such as one whose object was
		// destroyed.
		if (go.GetComponent<Image>() is Image image && image)
			s += ", image " + Hex(image.color, true) + " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + (image.sprite ? ", sprite " + image.sprite.name : "");
		if (go.GetComponent<Text>() is Text text && text)
			s += ", text \"" + text.text.Replace("\n", "\\n") + "\" " + Hex(text.color, true) + (text.enabled ? "" : " (hidden)");
		if (go.transform is RectTransform r)
			s += ", at " + r.anchoredPosition;
		return s;
	}

	/// <summary>
	/// Each channel is scaled to 0–255, rounded and written as two uppercase hex digits: (1, 0.5,
	/// 0) gives #FF8000, since 127.5 rounds to even, 128. With alpha a fourth pair follows.
	/// </summary>
	static string Hex(Color c, bool alpha = false) => "#" + string.Concat(new[] { c.r, c.g, c.b, c.a }.Take(alpha ? 4 : 3).Select(v => ((int)Math.Round(v * 255)).ToString("X2")));

	public static int Hearts(params GameObject[] hearts) => hearts.Count(h => h.activeSelf);

	/// <summary>
	/// Counts copies of the kcube prefab, since Instantiate appends "(Clone)" to the copy's name.
	/// </summary>
	public static int Blocks() => Engine.Objects.Count(o => o.name == "kcube(Clone)");

	/// <summary>
	/// A value of 3.456 out of 10 reads "countdown 3.46/10".
	/// </summary>
	static string Countdown(float value, float max) => string.Format(CultureInfo.InvariantCulture, "countdown {0:0.00}/{1:0.##}", value, max);

	/// <summary>
	/// What the screen shows, in one line.
	/// </summary>
	public static string ScreenLine()
	{
		// A controller that converts to false ends the line with just the loaded scene's name.
		if (!controller)
			return "screen: scene " + SceneManager.loadedScene + " (not part of this project)";
		if (tutorialScene)
		{
			tutorial t = controller.GetComponent<tutorial>();
			// Shows the first of the five step texts that is active, or "no step" if none is.
			Text step = new[] { t.step1, t.step2, t.step3, t.step4, t.step5 }.FirstOrDefault(s => s.gameObject.activeSelf);
			return "screen: " + (step ? step.text : "no step") + " | hearts " + Hearts(t.heart1UI, t.heart2UI, t.heart3UI) + " | " + Countdown(t.timerM, t.maxtimerM)
				+ " | target " + Hex(t.ColorMUI.color) + " | done button " + (t.doneButton.activeSelf ? "shows" : "hidden");
		}
		touch g = controller.GetComponent<touch>();
		GameObject[] buttons = { g.color1UI, g.color2UI, g.color3UI, g.color4UI };
		// Scenes places the colour buttons at y -640, so a button at exactly -670 counts as
		// lowered. If the second one is, FindIndex gives 1 and the line reads "button 2 down",
		// while 0 means none is.
		int lowered = Array.FindIndex(buttons, b => b.GetComponent<RectTransform>().anchoredPosition.y == -670) + 1;
		string shows = string.Join(" ", new[] { g.panelNext, g.panelContinue, g.panelRetry, g.panelCongo, g.Snow, g.crown, g.buttonIndi }.Where(o => o.activeSelf).Select(o => o.name));
		// The banner is a private field of touch, read through reflection; shown is a field of the
		// BannerView stub.
		if ((typeof(touch).GetField("banner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g) as BannerView)?.shown == true)
			shows += " banner";
		return "screen: " + g.levelT.text + " | score " + g.score.text + " best " + g.scoreB.text + " " + g.scoreMul.text + " | " + g.scoreCounter.text
			+ " | hearts " + Hearts(g.heart1UI, g.heart2UI, g.heart3UI) + " | " + Countdown(g.sl.value, g.sl.maxValue) + " | target " + Hex(g.ColorMUI.color)
			+ " | button " + lowered + " down | shows:" + (shows == "" ? " nothing" : " " + shows.Trim()) + " | blocks " + Blocks();
	}
}
