// Stand-in for the Unity engine: the camera, textures, resources, renderers, text, animation and
// audio components. Nothing is drawn or played; the host's screen reads what they hold.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
	/// <summary>
	/// A perspective camera, unrotated, looking along +z with a vertical field of view of 60
	/// degrees; screen points take z as the distance in front of it.
	/// </summary>
	public class Camera : Component
	{
		private static readonly float halfViewSlope = (float)Math.Tan(Math.PI / 6);

		public static Camera main
		{
			get { return Object.FindObjectOfType<Camera>(); }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 offset = position - transform.position;
			float halfView = offset.z * halfViewSlope;
			return new Vector3(Screen.width / 2f + offset.x / halfView * Screen.height / 2f,
				Screen.height / 2f + offset.y / halfView * Screen.height / 2f, offset.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfView = position.z * halfViewSlope;
			return transform.position + new Vector3((position.x - Screen.width / 2f) / (Screen.height / 2f) * halfView,
				(position.y - Screen.height / 2f) / (Screen.height / 2f) * halfView, position.z);
		}
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;
		/// <summary>
		/// RGBA bytes, top row first, as the PNG holds them.
		/// </summary>
		private byte[] pixels;

		internal Texture2D(string name, byte[] png)
		{
			ImageResult image = ImageResult.FromMemory(png, ColorComponents.RedGreenBlueAlpha);
			this.name = name;
			width = image.Width;
			height = image.Height;
			pixels = image.Data;
		}

		/// <summary>
		/// y counts from the bottom row, as in Unity.
		/// </summary>
		public Color GetPixel(int x, int y)
		{
			int i = ((height - 1 - y) * width + x) * 4;
			return new Color(pixels[i] / 255f, pixels[i + 1] / 255f, pixels[i + 2] / 255f, pixels[i + 3] / 255f);
		}
	}

	public static class Resources
	{
		private static Dictionary<string,Object> assets = new Dictionary<string,Object>();

		/// <summary>
		/// The host's part: what Load gives for that path.
		/// </summary>
		public static void register(string path, Object asset)
		{
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			assets.TryGetValue(path, out Object asset);
			return asset;
		}

		/// <summary>
		/// The PNG files of Resources/path beside the program, sorted by name, as textures.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path), "*.png");
			Array.Sort(files, StringComparer.Ordinal);
			T[] loaded = new T[files.Length];
			for(int i = 0; i < files.Length; i++){
				loaded[i] = (T)(Object)new Texture2D(Path.GetFileNameWithoutExtension(files[i]), File.ReadAllBytes(files[i]));
			}
			return loaded;
		}
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture2D mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Font : Object
	{
	}

	public class TextMesh : Component
	{
		public string text;
		public Font font;
	}

	public class ParticleSystem : Component
	{
	}

	/// <summary>
	/// Play records the state. A message the host attached to a state is sent to the object's
	/// scripts when the state's clip ends, standing in for the game's animation events.
	/// </summary>
	public class Animator : Component
	{
		private const float clipLength = 0.5f;
		public string state;
		public Dictionary<string,string> events = new Dictionary<string,string>();
		private float playedAt;
		private bool ended;

		public void Play(string stateName)
		{
			state = stateName;
			playedAt = Time.time;
			ended = false;
		}

		internal void tick()
		{
			if(!ended && state != null && Time.time - playedAt >= clipLength){
				ended = true;
				if(events.TryGetValue(state, out string message)){
					Engine.sendToObject(gameObject, message);
				}
			}
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Plays nothing; a one-shot sound that would be heard goes on the host's screen.
	/// </summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
			if(volume > 0){
				Engine.shown.Add("sound: " + clip.name);
			}
		}
	}
}
