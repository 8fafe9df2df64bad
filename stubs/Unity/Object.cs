// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, MonoBehaviour and
// the attributes the scripts carry. Instantiate copies a hierarchy as Unity does; messages are
// found by reflection and sent by the Engine loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName;

		public string name
		{
			get { return this is Component c && c.gameObject != null ? c.gameObject.name : objectName; }
			set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object u ? this == u : o is null && destroyed;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			Engine.Clone(original, position, rotation);

		public static void Destroy(Object obj) { if (obj != null) Engine.MarkForDestroy(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool isAsset;
		[NonSerialized] internal bool keptOnLoad;
		[NonSerialized] internal bool active = true;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			isAsset = Engine.BuildingAssets;
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			Attach(rect ? new RectTransform() : new Transform());
			Engine.Register(this);
			foreach (Type t in components) if (t != typeof(RectTransform)) AddComponent(t);
		}

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool isLive => !isAsset && !destroyed;

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!isAsset) Engine.ActiveChanged(this, was);
		}

		public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;
		public Component GetComponent(Type t)
		{
			foreach (Component c in components) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : class
		{
			var list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		/// <summary>
		/// This stub also searches components on inactive children, unlike Unity, whose
		/// GetComponentInChildren without an argument returns only components on active objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class
		{
			T c = GetComponent<T>();
			if (c != null) return c;
			foreach (Transform child in transform.children) { c = child.gameObject.GetComponentInChildren<T>(); if (c != null) return c; }
			return null;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			Attach(c);
			foreach (object a in t.GetCustomAttributes(typeof(RequireComponent), true))
			{
				Type need = ((RequireComponent)a).m_Type0;
				if (GetComponent(need) == null) AddComponent(need);
			}
			Engine.ComponentAdded(c);
			return c;
		}
		public bool CompareTag(string t) => tag == t;
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public Component GetComponent(Type t) => gameObject.GetComponent(t);
		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
	}

	public class Behaviour : Component
	{
		[NonSerialized] bool isEnabled = true;
		[NonSerialized] internal bool awoken, started, onEnableSent;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled => isEnabled && gameObject != null && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			// A missing method throws here; Unity logs an error instead of throwing, as far as
			// this stub's caller can tell only by the exception.
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) throw new ArgumentException("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
			object[] args = m.GetParameters().Length == 1 ? new[] { value } : new object[0];
			return StartCoroutine((IEnumerator)m.Invoke(this, args));
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal string methodName;
		internal object waitFor;
		internal int yieldedFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction { public bool isDone; }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	/// <summary>
	/// The item name is dropped in this stub, unlike Unity, which keeps it in the attribute's
	/// menuItem field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
