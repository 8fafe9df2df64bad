// Stand-in for DOTween (DG.Tweening): a small working tween engine. Tweens run in game time, one
// step each frame, with delays, eases, loops, callbacks, ids and sequences; the blendable ones add
// their change to whatever other tweens do.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InOutElastic }
	public enum LoopType { Restart, Yoyo, Incremental }
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	public abstract class Tween
	{
		public object id;
		public object target;
		internal float delay, duration;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onStart, onComplete;
		internal float elapsed;
		internal bool started, paused, killed, completed;

		internal abstract void Startup();
		internal abstract void ApplyAt(int loop, float fraction);

		/// <summary>Moves the tween to t seconds after its creation, its delay included.</summary>
		internal void Goto(float t)
		{
			elapsed = t;
			if (t < delay || completed) return;
			if (!started)
			{
				started = true;
				Startup();
				Call(onStart);
			}
			float active = t - delay;
			if (duration <= 0 || (loops >= 0 && active >= duration * loops))
			{
				ApplyAt(Math.Max(loops, 1) - 1, 1f);
				completed = true;
				Call(onComplete);
				return;
			}
			int index = (int)(active / duration);
			ApplyAt(index, (active - index * duration) / duration);
		}

		internal float Eased(int loop, float f)
		{
			if (loopType == LoopType.Yoyo && loop % 2 == 1) f = 1 - f;
			return DOTween.Evaluate(ease, f);
		}

		static void Call(TweenCallback c) { if (c != null) Engine.Invoke(() => { c(); return null; }); }

		internal void Complete()
		{
			if (loops < 0 || completed || killed) return;
			Goto(delay + duration * loops);
		}
	}

	public class Tweener : Tween
	{
		internal Action startup;
		internal Action<float> set;
		internal bool blendable;
		float last;

		internal override void Startup() { startup?.Invoke(); }

		internal override void ApplyAt(int loop, float fraction)
		{
			float e = Eased(loop, fraction);
			// A non-blendable tween replays each loop from its start value to its end value, so
			// LoopType.Incremental acts like Restart here. In DOTween, Incremental carries the
			// change forward every loop.
			if (!blendable) { set(e); return; }
			float progress = loopType == LoopType.Yoyo ? e : loop + e;
			set(progress - last);
			last = progress;
		}
	}

	public class Sequence : Tween
	{
		readonly List<(float start, Tween tween)> items = new List<(float, Tween)>();
		int lastLoop;

		public Sequence Append(Tween t)
		{
			DOTween.active.Remove(t);
			items.Add((duration, t));
			duration += t.delay + t.duration * Math.Max(t.loops, 1);
			return this;
		}

		public Sequence AppendInterval(float interval)
		{
			duration += interval;
			return this;
		}

		internal override void Startup() { }

		internal override void ApplyAt(int loop, float fraction)
		{
			if (loop != lastLoop)
			{
				foreach (var item in items) item.tween.completed = false;
				lastLoop = loop;
			}
			// Only the Yoyo reversal is applied to a sequence, never its ease, so SetEase on a
			// Sequence changes nothing in this stub. DOTween eases the whole sequence timeline.
			float t = (loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - fraction : fraction) * duration;
			foreach (var item in items)
				if (t >= item.start && !item.tween.killed) item.tween.Goto(t - item.start);
		}
	}

	public class DOTween
	{
		internal static readonly List<Tween> active = new List<Tween>();

		public static Sequence Sequence() { var s = new Sequence { ease = Ease.Linear }; active.Add(s); return s; }

		internal static T Add<T>(T t) where T : Tween { active.Add(t); return t; }

		internal static IEnumerable<Tween> Matching(object targetOrId) =>
			active.Where(t => !t.killed && !t.completed && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId))).ToList();

		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (Tween t in Matching(targetOrId)) { if (complete) t.Complete(); t.killed = true; active.Remove(t); n++; }
			return n;
		}

		public static int KillAll(bool complete = false)
		{
			int n = 0;
			foreach (Tween t in active.ToList()) { if (complete) t.Complete(); t.killed = true; n++; }
			active.Clear();
			return n;
		}

		public static bool IsTweening(object targetOrId) => Matching(targetOrId).Any();

		internal static int Pause(object target, bool paused)
		{
			int n = 0;
			foreach (Tween t in Matching(target)) { t.paused = paused; n++; }
			return n;
		}

		/// <summary>One step of every running tween; the engine calls it once a frame.</summary>
		public static void Update(float deltaTime)
		{
			foreach (Tween t in active.ToList())
			{
				if (t.killed || t.paused || t.completed) continue;
				if (t.target is UnityEngine.Object o && o == null) { t.killed = true; active.Remove(t); continue; }
				t.Goto(t.elapsed + deltaTime);
				if (t.completed) active.Remove(t);
			}
		}

		public static float Evaluate(Ease ease, float x)
		{
			switch (ease)
			{
				case Ease.Linear: return x;
				case Ease.InQuad: return x * x;
				case Ease.InOutQuad: return x < 0.5f ? 2 * x * x : 1 - (float)Math.Pow(-2 * x + 2, 2) / 2;
				case Ease.InOutElastic:
					if (x <= 0 || x >= 1) return x;
					double c = 2 * Math.PI / 4.5;
					return (float)(x < 0.5 ? -(Math.Pow(2, 20 * x - 10) * Math.Sin((20 * x - 11.125) * c)) / 2
						: Math.Pow(2, -20 * x + 10) * Math.Sin((20 * x - 11.125) * c) / 2 + 1);
				default: return x * (2 - x);
			}
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
		public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}
}

namespace DG.Tweening.Plugins.Options
{
	/// <summary>Options of vector tweens; the shortcuts here take none.</summary>
	public struct VectorOptions { }
}
