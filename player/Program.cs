// The player: registers the two scenes, starts MainMenu and runs the loop on typed commands, one a
// line (see README.md). Debug.Log lines go to standard output; a run of one repeated line is shown
// once with its count.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TextFx;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
	public static class Program
	{
		public static void Main()
		{
			// Every Debug.Log goes through the collapsing log to standard output.
			var log = new CollapsingLog(Console.WriteLine);
			Engine.Log = log.Write;
			// Scenes go in before Start, so "MainMenu" is in Engine.Scenes when it is started; one
			// frame then runs before any input is read.
			Scenes.Register();
			Engine.Start("MainMenu");
			Engine.Frame();
			bool echo = Console.IsInputRedirected;
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				// Pending repeat counts are flushed first, so in a redirected transcript each
				// echoed command appears after the output it follows; blank lines are not echoed.
				if (echo && line.Trim().Length > 0) { log.Flush(); Console.WriteLine("> " + line.Trim()); }
				bool go = Commands.Run(line);
				log.Flush();
				// The loop ends on quit, on an engine quit request, or at the end of input.
				if (!go || Engine.QuitRequested) break;
			}
			log.Flush();
		}
	}

	public static class Scenes
	{
		public static void Register()
		{
			Engine.Scenes["MainMenu"] = MainMenuScene.Create;
			Engine.Scenes["Theme"] = ThemeScene.Create;
		}
	}

	/// <summary>Shows a run of one repeated line once, with its count.</summary>
	public class CollapsingLog
	{
		/// <summary>
		/// last is the line most recently printed; repeats counts the copies of it suppressed since
		/// then.
		/// </summary>
		readonly Action<string> output;
		string last;
		int repeats;

		public CollapsingLog(Action<string> output) { this.output = output; }

		public void Write(string line)
		{
			// For a, a, a, b the output is a, then "(the line above 2 more times)", then b.
			if (line == last) { repeats++; return; }
			Flush();
			output(line);
			last = line;
		}

		public void Flush()
		{
			if (repeats > 0) output("(the line above " + repeats + " more times)");
			repeats = 0;
			// Clearing last means the same line after a flush prints again instead of counting, so
			// an echoed command breaks a run.
			last = null;
		}
	}

	/// <summary>The typed commands: wait, tap, press, drag, show, key escape, quit.</summary>
	public static class Commands
	{
		public static bool Run(string line)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped, and reading continues.
			if (words.Length == 0 || words[0].StartsWith("#")) return true;
			switch (words[0])
			{
				case "wait":
					float seconds;
					// The invariant culture makes "1.5" parse the same in any locale.
					if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { Debug.Log("wait: give seconds, as in: wait 1.5"); return true; }
					Wait(seconds);
					return true;
				case "tap":
					Engine.Tap();
					Engine.Frame();
					return true;
				case "press":
					if (words.Length < 2) { Debug.Log("press: give a button's name"); return true; }
					Press(words[1]);
					return true;
				case "drag":
					float dx;
					if (words.Length < 3 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)) { Debug.Log("drag: give a scroll view's name and a distance, as in: drag CarScrollView -10"); return true; }
					Drag(words[1], dx);
					return true;
				case "show":
					Debug.Log(Show());
					return true;
				case "key":
					if (words.Length > 1 && words[1] == "escape") { Engine.PressEscape(); Engine.Frame(); }
					else Debug.Log("key: only escape is known");
					return true;
				case "quit":
					// Only quit returns false; unknown or malformed commands log a hint and go on.
					return false;
				default:
					Debug.Log("unknown command: " + words[0] + " (wait S, tap, press NAME, drag NAME DX, show, key escape, quit)");
					return true;
			}
		}

		public static void Wait(float seconds)
		{
			// Frames run at 60 a second, so wait 1.5 runs 90 frames and wait 0.005 rounds to none;
			// a negative time runs none.
			int frames = (int)Math.Round(seconds * 60);
			for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
		}

		/// <summary>
		/// Picks the first active object in LiveObjects order with this name whose T component is
		/// enabled.
		/// </summary>
		static T Find<T>(string name) where T : Behaviour =>
			Engine.LiveObjects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null && c.enabled);

		public static bool Press(string name)
		{
			// A button must also be interactable; its listeners are invoked directly, then one
			// frame runs.
			Button b = Engine.LiveObjects.Where(g => g.name == name && g.activeInHierarchy)
				.Select(g => g.GetComponent<Button>()).FirstOrDefault(c => c != null && c.enabled && c.interactable);
			if (b == null) { Debug.Log("press: no active button named " + name); return false; }
			b.onClick.Invoke();
			Engine.Frame();
			return true;
		}

		/// <summary>A finger down on the scroll view, moving dx over a third of a second, then lifted.</summary>
		public static bool Drag(string name, float dx)
		{
			ScrollRect scroll = Find<ScrollRect>(name);
			if (scroll == null) { Debug.Log("drag: no active scroll view named " + name); return false; }
			EventTrigger trigger = scroll.GetComponent<EventTrigger>();
			trigger?.Fire(EventTriggerType.PointerDown);
			// Twenty steps of one frame each last a third of a second at 60 frames a second; drag
			// X -10 moves -0.5 a step.
			const int steps = 20;
			for (int i = 0; i < steps; i++)
			{
				scroll.Drag(dx / steps);
				trigger?.Fire(EventTriggerType.Drag);
				Engine.Frame();
			}
			trigger?.Fire(EventTriggerType.PointerUp);
			Engine.Frame();
			return true;
		}

		static bool Visible(GameObject g, Graphic graphic)
		{
			// Text is hidden when its alpha is zero or below, or when it is disabled.
			if (graphic.color.a <= 0 || !graphic.enabled) return false;
			for (Transform t = g.transform; t != null; t = t.parent)
				if (t.localScale.x == 0 || t.localScale.y == 0) return false;
			// A TextFx text also needs its animation manager to report it visible.
			return !(graphic is TextFxUGUI fx) || fx.AnimationManager.Visible;
		}

		/// <summary>What the screen shows: every visible text and every active button, in scene order.</summary>
		public static string Show()
		{
			var sb = new StringBuilder("--- screen ---");
			// Each root is walked depth first, in LiveObjects order.
			foreach (GameObject root in Engine.LiveObjects.Where(g => g.transform.parent == null)) Walk(root, sb);
			var slide = SlidingBridge();
			// The bridge line is added only while SlidingBridge finds a bridge sliding.
			if (slide != null)
				sb.Append(string.Format(CultureInfo.InvariantCulture, "\nbridge {0:0.00} from the bar's middle (the bar reaches {1:0.00} each side)", slide.Value.offset, slide.Value.reach));
			return sb.ToString();
		}

		/// <summary>
		/// The field must be a non-public instance field of that name and type.
		/// </summary>
		static T Get<T>(object o, string field) =>
			(T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

		/// <summary>
		/// While a bridge slides (touch on, not yet dropped), its signed distance from the bar's middle
		/// across the road and the bar's half thickness, the geometry BridgeController calls a landing by.
		/// </summary>
		public static (float offset, float reach)? SlidingBridge()
		{
			GameManager game = GameManager.Instance;
			// Returns null with no game, on the main menu, with touch off, before the start or
			// after game over.
			if (game == null || Get<bool>(game, "MainMenuScreen") || !Get<bool>(game, "EnableTouch") || !Get<bool>(game, "GameStart") || Get<bool>(game, "GameOver")) return null;
			GameObject bridge = Get<GameObject>(game, "Bridge"), bar = Get<GameObject>(game, "Bar");
			if (bridge == null || bar == null) return null;
			MethodInfo offsetFromBar = typeof(BridgeController).GetMethod("GetOffsetFromBar", BindingFlags.Instance | BindingFlags.NonPublic);
			// The reach is half the bar's x scale, so a scale of 2 gives 1.
			return ((float)offsetFromBar.Invoke(bridge.GetComponent<BridgeController>(), null), bar.transform.localScale.x / 2f);
		}

		static void Walk(GameObject g, StringBuilder sb)
		{
			// An inactive object is skipped together with all its children.
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.GetComponents<Component>())
			{
				string text = c is Text t ? t.text : c is TMP_Text tmp ? tmp.text : null;
				if (text != null && text.Length > 0 && Visible(g, (Graphic)c)) sb.Append("\n  text   ").Append(text);
				// Enabled buttons are listed even when not interactable, marked as such, although
				// press would not find them.
				if (c is Button b && b.enabled) sb.Append("\n  button ").Append(g.name).Append(b.interactable ? "" : " (not interactable)");
			}
			for (int i = 0; i < g.transform.childCount; i++) Walk(g.transform.GetChild(i).gameObject, sb);
		}
	}
}
