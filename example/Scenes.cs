using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes as the editor would hold them: each public field of the scene's
/// script is wired to an object named like the field. The level pictures are missing art, so they
/// are blank placeholders, and the sounds are silent clips.
/// </summary>
public static class Scenes
{
	static Canvas canvas;
	static Dictionary<string, object> made;

	/// <summary>
	/// The game scene; returns the controller, the object that holds touch.
	/// </summary>
	public static GameObject Game()
	{
		GameObject controller = Build<touch>();
		GameObject button = Ui(new GameObject("menuButton"));
		UIButtonFx fx = button.AddComponent<UIButtonFx>();
		fx.Icon = button.AddComponent<Image>();
		fx.BGMenu = (Material)Make(typeof(Material), "BG");
		new GameObject("themeDecider").AddComponent<ThemeDecider>();
		new GameObject("timerCUI").AddComponent<TimerCUI>().touche = controller.GetComponent<touch>();
		return controller;
	}

	/// <summary>
	/// The tutorial scene; returns the controller, the object that holds tutorial.
	/// </summary>
	public static GameObject Tutorial() => Build<tutorial>();

	static GameObject Build<T>() where T : MonoBehaviour
	{
		made = new Dictionary<string, object>();
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		canvas = new GameObject("canvas").AddComponent<Canvas>();

		// The play area: the whole screen above the colour buttons.
		BoxCollider2D quad = new GameObject("Quad").AddComponent<BoxCollider2D>();
		quad.isTrigger = true;
		Vector3 low = Camera.main.ScreenToWorldPoint(new Vector3(0, 400, 0)), high = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		quad.transform.position = new Vector3(0, (low.y + high.y) / 2, 0);
		quad.size = new Vector2(high.x - low.x, high.y - low.y);

		GameObject controller = new GameObject("controller");
		controller.AddComponent<AudioSource>().clip = (AudioClip)Make(typeof(AudioClip), "ripe");
		controller.AddComponent<androidToast>();
		T script = controller.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			if (Make(f.FieldType, f.Name) is object value)
				f.SetValue(script, value);
		return controller;
	}

	static object Make(Type type, string name)
	{
		if (made.TryGetValue(name, out object o))
			return o;
		o = type == typeof(GameObject) ? Part(name)
			: type == typeof(Canvas) ? canvas
			: type == typeof(Transform) ? Ui(new GameObject(name)).transform
			: typeof(Component).IsAssignableFrom(type) ? Ui(new GameObject(name)).AddComponent(type)
			: type == typeof(Material) ? new Material()
			: type == typeof(AudioClip) ? AudioClip.Create(name, 5 * 44100, 1, 44100, false)
			: type == typeof(Sprite) ? Sprite.Create(Picture(), new Rect(0, 0, 9, 9), Vector2.zero)
			: type == typeof(Texture2D[]) ? Enumerable.Range(0, 20).Select(i => Picture()).ToArray()
			: null;
		if (o is Text text)
			text.text = name;
		if (o is UnityEngine.Object asset && asset.name == null)
			asset.name = name;
		return made[name] = o;
	}

	/// <summary>
	/// A blank level picture: 9 by 9, fully opaque white, so every cell is to be filled.
	/// </summary>
	static Texture2D Picture()
	{
		Texture2D picture = new Texture2D(9, 9);
		picture.SetPixels(Enumerable.Repeat(Color.white, 81).ToArray());
		return picture;
	}

	/// <summary>
	/// Makes the object a UI object on the canvas.
	/// </summary>
	static GameObject Ui(GameObject go)
	{
		go.AddComponent<RectTransform>();
		go.transform.SetParent(canvas.transform, false);
		return go;
	}

	/// <summary>
	/// The object for a GameObject field: a prefab, the music, or a UI object with an Image.
	/// </summary>
	static GameObject Part(string name)
	{
		GameObject go = new GameObject(name);
		switch (name)
		{
			case "bgMusic":
				go.AddComponent<AudioSource>().clip = (AudioClip)Make(typeof(AudioClip), "bgMNormal");
				go.AddComponent<Audiomanager>();
				return go;
			case "kcube":
				go.AddComponent<Rigidbody2D>();
				go.AddComponent<Renderer>().sharedMaterial = new Material { name = "block" };
				go.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
				go.AddComponent<randomForce>();
				break;
			case "fillTimer":
				go.AddComponent<Image>();
				go.AddComponent<Animator>();
				break;
			case "destroyFx":
				go.AddComponent<ParticleSystem>();
				break;
			case "tail":
				go.AddComponent<TrailRenderer>();
				break;
			case "power":
				go.AddComponent<powerHandler>();
				new GameObject("icon").AddComponent<Image>().transform.SetParent(go.transform, false);
				break;
			default:
				Ui(go).AddComponent<Image>();
				if (name.StartsWith("color") && name.EndsWith("UI"))
					go.GetComponent<RectTransform>().anchoredPosition = new Vector2(-405 + 270 * (name[5] - '1'), -640);
				if (name == "crown")
					go.SetActive(false);
				if (name == "designUi")
					for (int i = 0; i < 81; i++)
						new GameObject("cell" + i).AddComponent<Image>().transform.SetParent(go.transform, false);
				return go;
		}
		Engine.Prefab(go);
		return go;
	}
}
