// Helpers the scene builders use to make GameObjects as the Unity editor would: placeholder boxes
// for models, blank art, UI texts and buttons wired to the game's methods.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public static class Build
	{
		/// <summary>
		/// Every box made by Box gets this one shared material, so a change to it shows on all of
		/// them at once.
		/// </summary>
		public static readonly Material BlankMaterial = new Material("Blank");

		public static GameObject Obj(string name, Transform parent = null, Vector3? position = null, bool active = true)
		{
			var go = new GameObject(name);
			Place(go, parent, position, active);
			return go;
		}

		/// <summary>
		/// The RectTransform lets UI components attach; a 2D position is widened with z 0, so (540,
		/// 1300) becomes the local position (540, 1300, 0).
		/// </summary>
		public static GameObject UI(string name, Transform parent, Vector2? position = null, bool active = true)
		{
			var go = new GameObject(name, typeof(RectTransform));
			Place(go, parent, position.HasValue ? (Vector3?)new Vector3(position.Value.x, position.Value.y, 0) : null, active);
			return go;
		}

		/// <summary>
		/// The order is parent, then position, then active, so the object is already parented and
		/// placed when it is activated.
		/// </summary>
		static void Place(GameObject go, Transform parent, Vector3? position, bool active)
		{
			// Passing false keeps the local values, so a position given afterwards is read
			// relative to the parent; with no parent the object stays a scene root.
			if (parent != null) go.transform.SetParent(parent, false);
			if (position.HasValue) go.transform.localPosition = position.Value;
			go.SetActive(active);
		}

		public static T Add<T>(GameObject go, Action<T> setup = null) where T : Component
		{
			T c = go.AddComponent<T>();
			// Setup runs right after the component is added and before the caller gets it back, so
			// fields can be filled in one expression.
			setup?.Invoke(c);
			return c;
		}

		/// <summary>A placeholder model: a box of the given size (its scale), with a blank material.</summary>
		public static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, bool collider = false, bool active = true)
		{
			GameObject go = Obj(name, parent, position, active);
			// The box mesh takes its size only from the scale, so a size of (1, 0.2, 1) makes a
			// flat slab one unit wide.
			go.transform.localScale = size;
			Add<MeshFilter>(go).sharedMesh = Mesh.Box();
			Add<MeshRenderer>(go).sharedMaterial = BlankMaterial;
			if (collider) Add<BoxCollider>(go);
			return go;
		}

		public static Text Text(string name, Transform parent, string text, Vector2? position = null, bool active = true)
		{
			Text t = Add<Text>(UI(name, parent, position, active));
			t.text = text;
			return t;
		}

		public static TextMeshProUGUI Tmp(string name, Transform parent, string text, Vector2? position = null, bool active = true)
		{
			TextMeshProUGUI t = Add<TextMeshProUGUI>(UI(name, parent, position, active));
			t.text = text;
			return t;
		}

		public static Image Image(string name, Transform parent, Vector2? position = null, bool active = true)
		{
			Image i = Add<Image>(UI(name, parent, position, active));
			i.sprite = new Sprite { name = name };
			return i;
		}

		/// <summary>A button wired as the inspector would, to a public method of the game or to SetActive.</summary>
		public static Button Button(string name, Transform parent, Action onClick, Vector2? position = null, bool active = true)
		{
			GameObject go = UI(name, parent, position, active);
			Add<Image>(go);
			Button b = Add<Button>(go);
			// With a null onClick no listener is added, so callers can attach their own later, as
			// the canvas does for CarButton and ChestButton.
			if (onClick != null) b.onClick.AddListener(() => onClick());
			return b;
		}

		public static AudioClip Clip(string name) => new AudioClip { name = name };

		public static List<AudioClip> Clips(string name, int count)
		{
			var list = new List<AudioClip>();
			// Names get the index appended, so Clips("Step", 3) gives Step0, Step1 and Step2; a
			// count of zero or less gives an empty list.
			for (int i = 0; i < count; i++) list.Add(Clip(name + i));
			return list;
		}

		public static AudioSource Audio(GameObject go, AudioClip clip = null, bool loop = false)
		{
			// playOnAwake follows loop, so looping sources start by themselves and one-shot
			// sources wait to be played.
			return Add<AudioSource>(go, a => { a.clip = clip; a.loop = loop; a.playOnAwake = loop; });
		}

		public static ParticleSystem Particles(string name, Transform parent, bool active = true)
		{
			return Add<ParticleSystem>(Obj(name, parent, null, active), p => p.playOnAwake = false);
		}

		/// <summary>Prefabs: assets kept out of the scene until Instantiate copies them in.</summary>
		public static GameObject Prefab(string name, Action<GameObject> build, bool rect = false)
		{
			// The previous value is kept and restored in finally, so a nested Prefab call leaves
			// the outer flag set, and a build that throws still puts the flag back.
			bool was = Engine.BuildingAssets;
			Engine.BuildingAssets = true;
			try
			{
				GameObject go = rect ? UI(name, null) : Obj(name);
				build(go);
				return go;
			}
			finally { Engine.BuildingAssets = was; }
		}
	}
}
