// Stand-in for the Unity engine: what is drawn or heard is kept as state that the host can read;
// nothing is rendered, and the speaker writes a line for each clip it plays. Unity itself does not
// run here.
using System;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = Color.white;
		public float fillAmount = 1;
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	/// <summary>
	/// Keeps its value within 0..maxValue, as Unity's slider does, whichever of the two is set last.
	/// </summary>
	public class Slider : Behaviour
	{
		float current, max = 1;

		public float value { get => current; set => current = Math.Clamp(value, 0, max); }
		public float maxValue { get => max; set { max = value; this.value = current; } }
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		GameObject owner;

		/// <summary>
		/// The first read gives this object a copy of its own, as Unity does.
		/// </summary>
		public Material material
		{
			get
			{
				if (owner != gameObject)
				{
					sharedMaterial = new Material(sharedMaterial);
					owner = gameObject;
				}
				return sharedMaterial;
			}
		}
	}

	public class TrailRenderer : Component
	{
		public Color startColor;
	}

	public class ParticleSystem : Component
	{
		Color startColor;

		public MainModule main => new MainModule { system = this };

		public struct MainModule
		{
			internal ParticleSystem system;

			public Color startColor
			{
				get => system.startColor;
				set => system.startColor = value;
			}
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// The state last played.
		/// </summary>
		public string state;

		public void Play(string stateName) => state = stateName;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play() => Console.WriteLine("sound: " + clip?.name);
		public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("sound: " + clip?.name);
	}

	public class Texture2D : Object
	{
		public int width, height;
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Row by row from the bottom, as in Unity.
		/// </summary>
		public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
		public Color[] GetPixels() => (Color[])pixels.Clone();
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
	}
}
