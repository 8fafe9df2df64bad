// Stand-in for the Unity engine (UnityEngine): cameras, materials, textures, meshes, audio,
// particles, WWW and the device helpers. Nothing is drawn or heard; each keeps its state.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public bool orthographic = true;
		public Color backgroundColor;
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.LiveObjects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		public void Render() { }

		/// <summary>Screen pixels to world units for an orthographic view of orthographicSize half-height.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			return transform.position + transform.right * ((p.x - Screen.width / 2f) * unit) + transform.up * ((p.y - Screen.height / 2f) * unit) + transform.forward * p.z;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; } = 2;
		public virtual int height { get; protected set; } = 2;
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	/// <summary>A blank image: EncodeToPNG writes a real PNG of its blank pixels.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			byte[] row = new byte[1 + width * 3];
			for (int y = 0; y < height; y++) raw.Write(row, 0, row.Length);
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) { raw.Position = 0; raw.CopyTo(zs); }
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new MemoryStream();
			WriteInt(ihdr, width);
			WriteInt(ihdr, height);
			ihdr.Write(new byte[] { 8, 2, 0, 0, 0 });
			Chunk(png, "IHDR", ihdr.ToArray());
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}

		static void WriteInt(Stream s, int v) { s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }); }

		static void Chunk(Stream s, string type, byte[] data)
		{
			WriteInt(s, data.Length);
			byte[] head = System.Text.Encoding.ASCII.GetBytes(type);
			s.Write(head);
			s.Write(data);
			uint crc = 0xFFFFFFFF;
			foreach (byte[] part in new[] { head, data })
				foreach (byte b in part)
				{
					crc ^= b;
					for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			WriteInt(s, (int)~crc);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture };
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Material() { }
		public Material(string name) { this.name = name; }
		public void SetTexture(string propertyName, Texture texture) { mainTexture = texture; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color32[] colors32 = new Color32[0];

		/// <summary>A unit box: the placeholder for every model.</summary>
		public static Mesh Box()
		{
			var m = new Mesh { name = "Box", vertices = new Vector3[8] };
			for (int i = 0; i < 8; i++) m.vertices[i] = new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f);
			return m;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool playOnAwake = true;
		[NonSerialized] bool playing, paused;
		[NonSerialized] float startedAt;
		/// <summary>The last clip played by PlayOneShot.</summary>
		[NonSerialized] public AudioClip lastOneShot;

		public bool isPlaying => playing && !paused && (loop || Time.time < startedAt + (clip != null ? clip.length : 0));

		void OnEnable() { if (playOnAwake && clip != null) Play(); }
		public void Play() { playing = true; paused = false; startedAt = Time.time; }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
		public void PlayOneShot(AudioClip c) { lastOneShot = c; }
	}

	public class ParticleSystem : Behaviour
	{
		public float duration = 1f;
		public float startLifetime = 1f;
		public bool loop;
		public bool playOnAwake = true;
		[NonSerialized] bool playing;
		[NonSerialized] float playedAt = float.MinValue, stoppedAt = float.MinValue;

		void OnEnable() { if (playOnAwake) Play(); }
		public bool isPlaying => playing && (loop || Time.time < playedAt + duration);
		public void Play() { playing = true; playedAt = Time.time; }
		public void Stop() { if (isPlaying) stoppedAt = Time.time; else stoppedAt = Math.Min(Time.time, playedAt + duration); playing = false; }
		/// <summary>Alive while it emits and while its last particles live.</summary>
		public bool IsAlive(bool withChildren)
		{
			if (isPlaying) return true;
			float end = playing ? playedAt + duration : stoppedAt;
			return Time.time < end + startLifetime;
		}
	}

	/// <summary>
	/// A real HTTP request, or a file:// read done at once; isDone when it has an answer or an
	/// error. The environment variable CROSSPROMOTE_SERVER, where set, takes the place of the leading
	/// https://crosspromote.example of an address (stubs/CrossPromote stands in for that server).
	/// </summary>
	public class WWW
	{
		const string CrossPromoteServer = "https://crosspromote.example";
		public string url;
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public string text { get; private set; } = "";
		public byte[] bytes { get; private set; } = new byte[0];
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public WWW(string url)
		{
			this.url = url;
			string server = Environment.GetEnvironmentVariable("CROSSPROMOTE_SERVER");
			if (!string.IsNullOrEmpty(server) && url.StartsWith(CrossPromoteServer)) url = server + url.Substring(CrossPromoteServer.Length);
			bool isFile = url.StartsWith("file://");
			Func<Task> load = async () =>
			{
				try
				{
					if (isFile)
					{
						string path = new Uri(url).LocalPath;
						if (File.Exists(path)) bytes = File.ReadAllBytes(path);
						else error = "404 Not Found";
					}
					else
					{
						HttpResponseMessage r = await client.GetAsync(url);
						bytes = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
					text = System.Text.Encoding.UTF8.GetString(bytes);
				}
				catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
				isDone = true;
			};
			// A local file is read at once; only a network answer comes in on another thread.
			if (isFile) load(); else Task.Run(load);
		}

		public Texture2D texture
		{
			get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; }
		}
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	public static class Handheld
	{
		public static bool activityIndicatorShowing { get; private set; }
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { activityIndicatorShowing = true; Debug.Log("Handheld.StartActivityIndicator"); }
		public static void StopActivityIndicator() { activityIndicatorShowing = false; Debug.Log("Handheld.StopActivityIndicator"); }
	}

	/// <summary>There is no Android here: a Java call does nothing and answers the default.</summary>
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) => default;
		public T GetStatic<T>(string fieldName) => default;
		public T CallStatic<T>(string methodName, params object[] args) => default;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
