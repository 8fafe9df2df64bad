// Stand-in for the Unity engine's UI, events, event system, analytics and ads (UnityEngine.UI,
// UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.Analytics, UnityEngine.Advertisements).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase Copy();
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) Engine.Invoke(() => { a(); return null; }); }
		internal override UnityEventBase Copy()
		{
			var e = (UnityEvent)Activator.CreateInstance(GetType());
			e.listeners.AddRange(listeners);
			return e;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
		public static ColorBlock defaultColorBlock => new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, disabledColor = Color.gray };
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;
		public ColorBlock colors = ColorBlock.defaultColorBlock;
		public Image image => GetComponent<Image>();
	}

	/// <summary>Scrolls its content sideways: the normalized position is the content's offset over what can scroll.</summary>
	public class ScrollRect : Behaviour
	{
		public RectTransform content;
		public bool horizontal = true;
		public bool vertical;
		public Vector2 velocity;

		float Scrollable => content == null ? 0 : Math.Max(1e-3f, content.sizeDelta.x - ((RectTransform)transform).sizeDelta.x);

		public float horizontalNormalizedPosition
		{
			get { return content == null ? 0 : -content.anchoredPosition.x / Scrollable; }
			set { if (content != null) content.anchoredPosition = new Vector2(-value * Scrollable, content.anchoredPosition.y); }
		}

		/// <summary>Moves the content by a finger's drag of dx this frame.</summary>
		public void Drag(float dx)
		{
			if (!horizontal || content == null) return;
			content.anchoredPosition = content.anchoredPosition + new Vector2(dx, 0);
			velocity = new Vector2(dx / Time.deltaTime, 0);
		}

		/// <summary>
		/// Velocity only decays here and never moves the content, unlike Unity's ScrollRect, whose
		/// inertia keeps scrolling it after a drag.
		/// </summary>
		void LateUpdate() { velocity = velocity * 0.8f; if (Math.Abs(velocity.x) < 1) velocity = Vector2.zero; }
	}

	public class LayoutElement : Behaviour
	{
		public float preferredWidth = -1;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		/// <summary>
		/// A single object exists from the start here, unlike Unity, where current is null until an
		/// EventSystem is in the scene.
		/// </summary>
		public static EventSystem current = new EventSystem();
		/// <summary>No touches here, so no pointer is ever over the UI.</summary>
		public bool IsPointerOverGameObject(int pointerId) => false;
	}

	public enum EventTriggerType { PointerDown = 2, PointerUp = 3, Drag = 5 }

	/// <summary>Calls what is wired to a pointer event of its object.</summary>
	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : UnityEngine.Events.UnityEvent { }
		public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
		public List<Entry> triggers = new List<Entry>();

		public void Fire(EventTriggerType type)
		{
			foreach (Entry e in triggers) if (e.eventID == type) e.callback.Invoke();
		}
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	/// <summary>Analytics: prints the event it is given.</summary>
	public static class Analytics
	{
		/// <summary>
		/// The event data is ignored in this stub; only the event name is printed.
		/// </summary>
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log("Analytics event " + customEventName);
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	/// <summary>Ads: initialised and ready; a shown video plays to its end.</summary>
	public static class Advertisement
	{
		public static bool isInitialized => true;
		public static bool IsReady(string placementId) => true;
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Advertisement.Show " + placementId);
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
