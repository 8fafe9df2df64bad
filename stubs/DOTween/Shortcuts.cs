// Stand-in for DOTween (DG.Tweening): the shortcuts the scripts call on Transform, RectTransform,
// Camera, Image and text (TextMeshProUGUI is a Graphic here), and DOKill, DOPause, DOPlay.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Tweener To(object target, float duration, Action startup, Action<float> set, bool blendable = false) =>
			DOTween.Add(new Tweener { target = target, duration = duration, startup = startup, set = set, blendable = blendable });

		static Tweener Vector(Transform t, float duration, Func<Vector3> get, Action<Vector3> put, Func<Vector3, Vector3> end)
		{
			Vector3 from = default, to = default;
			return To(t, duration, () => { from = get(); to = end(from); }, e => put(Vector3.LerpUnclamped(from, to, e)));
		}

		// ---- Transform: position ----
		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
			Vector(t, duration, () => t.position, v => t.position = v, _ => endValue);
		public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
			Vector(t, duration, () => t.position, v => t.position = new Vector3(v.x, t.position.y, t.position.z), f => new Vector3(endValue, f.y, f.z));
		public static Tweener DOMoveZ(this Transform t, float endValue, float duration) =>
			Vector(t, duration, () => t.position, v => t.position = new Vector3(t.position.x, t.position.y, v.z), f => new Vector3(f.x, f.y, endValue));
		public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
			Vector(t, duration, () => t.localPosition, v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), f => new Vector3(endValue, f.y, f.z));
		public static Tweener DOBlendableMoveBy(this Transform t, Vector3 byValue, float duration) =>
			To(t, duration, null, d => t.position += byValue * d, true);
		public static Tweener DOBlendableLocalMoveBy(this Transform t, Vector3 byValue, float duration) =>
			To(t, duration, null, d => t.localPosition += byValue * d, true);

		public static Sequence DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
		{
			Vector3 from = default;
			Tweener jump = To(t, duration, () => from = t.position, e =>
				t.position = Vector3.LerpUnclamped(from, endValue, e) + Vector3.up * (jumpPower * Math.Abs((float)Math.Sin(e * Math.PI * numJumps))));
			jump.ease = Ease.Linear;
			Sequence s = DOTween.Sequence().Append(jump);
			s.target = t;
			return s;
		}

		/// <summary>
		/// Vibrato, randomness and snapping are ignored: every frame takes a fresh random offset
		/// scaled by the time left. In DOTween, vibrato sets how many shakes occur and randomness
		/// limits their direction.
		/// </summary>
		public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false)
		{
			Vector3 from = default;
			Tweener shake = To(t, duration, () => from = t.position, e =>
			{
				float left = 1 - e;
				t.position = e >= 1 ? from : from + new Vector3(
					UnityEngine.Random.Range(-1f, 1f) * strength.x, UnityEngine.Random.Range(-1f, 1f) * strength.y, UnityEngine.Random.Range(-1f, 1f) * strength.z) * left;
			});
			shake.ease = Ease.Linear;
			return shake;
		}

		// ---- Transform: rotation ----
		static Tweener Euler(Transform t, float duration, Func<Vector3> get, Action<Vector3> put, Vector3 endValue, RotateMode mode)
		{
			// Every mode except Fast turns to endValue as absolute angles here, while DOTween's
			// WorldAxisAdd and LocalAxisAdd add endValue to the current rotation. DORotate sends
			// LocalAxisAdd to a blendable tween, but DOLocalRotate does not.
			Vector3 from = default, by = default;
			return To(t, duration, () =>
			{
				from = get();
				by = mode == RotateMode.Fast
					? new Vector3(Mathf.DeltaAngle(from.x, endValue.x), Mathf.DeltaAngle(from.y, endValue.y), Mathf.DeltaAngle(from.z, endValue.z))
					: endValue - from;
			}, e => put(from + by * e));
		}

		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			Euler(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, mode);

		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			mode == RotateMode.LocalAxisAdd
				? DOBlendableLocalRotateBy(t, endValue, duration, mode)
				: Euler(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, endValue, mode);

		public static Tweener DOBlendableLocalRotateBy(this Transform t, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast) =>
			To(t, duration, null, d => t.localRotation = t.localRotation * Quaternion.Euler(byValue * d), true);

		public static Tweener DOBlendableRotateBy(this Transform t, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast) =>
			mode == RotateMode.LocalAxisAdd
				? DOBlendableLocalRotateBy(t, byValue, duration, mode)
				: To(t, duration, null, d => t.rotation = Quaternion.Euler(byValue * d) * t.rotation, true);

		public static Tweener DOLookAt(this Transform t, Vector3 towards, float duration)
		{
			Quaternion from = default, to = default;
			return To(t, duration, () => { from = t.rotation; to = Quaternion.LookRotation(towards - t.position); },
				e => t.rotation = Quaternion.Slerp(from, to, e));
		}

		// ---- Transform: scale ----
		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
			Vector(t, duration, () => t.localScale, v => t.localScale = v, _ => endValue);
		public static Tweener DOScale(this Transform t, float endValue, float duration) => DOScale(t, Vector3.one * endValue, duration);
		public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
			Vector(t, duration, () => t.localScale, v => t.localScale = new Vector3(v.x, t.localScale.y, t.localScale.z), f => new Vector3(endValue, f.y, f.z));
		public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
			Vector(t, duration, () => t.localScale, v => t.localScale = new Vector3(t.localScale.x, v.y, t.localScale.z), f => new Vector3(f.x, endValue, f.z));
		public static Tweener DOScaleZ(this Transform t, float endValue, float duration) =>
			Vector(t, duration, () => t.localScale, v => t.localScale = new Vector3(t.localScale.x, t.localScale.y, v.z), f => new Vector3(f.x, f.y, endValue));

		/// <summary>
		/// Elasticity is ignored; in DOTween it sets how far the punch bounces past the start. Here
		/// the punch is a sine with vibrato half-waves that fades to the start.
		/// </summary>
		public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			Vector3 from = default;
			Tweener p = To(t, duration, () => from = t.localScale, e =>
				t.localScale = e >= 1 ? from : from + punch * ((float)Math.Sin(e * Math.PI * Math.Max(1, vibrato)) * (1 - e)));
			p.ease = Ease.Linear;
			return p;
		}

		// ---- RectTransform ----
		public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration)
		{
			Vector2 from = default;
			return To(t, duration, () => from = t.sizeDelta, e => t.sizeDelta = from + (endValue - from) * e);
		}
		/// <summary>
		/// The snapping flag is ignored here and in DOAnchorPosY, whereas DOTween rounds the
		/// tweened values to whole numbers when it is true.
		/// </summary>
		public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false)
		{
			float from = 0;
			return To(t, duration, () => from = t.anchoredPosition.x, e => t.anchoredPosition = new Vector2(from + (endValue - from) * e, t.anchoredPosition.y));
		}
		public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false)
		{
			float from = 0;
			return To(t, duration, () => from = t.anchoredPosition.y, e => t.anchoredPosition = new Vector2(t.anchoredPosition.x, from + (endValue - from) * e));
		}

		// ---- Camera, Image, text ----
		public static Tweener DOOrthoSize(this Camera c, float endValue, float duration)
		{
			float from = 0;
			return To(c, duration, () => from = c.orthographicSize, e => c.orthographicSize = from + (endValue - from) * e);
		}
		public static Tweener DOFieldOfView(this Camera c, float endValue, float duration)
		{
			float from = 0;
			return To(c, duration, () => from = c.fieldOfView, e => c.fieldOfView = from + (endValue - from) * e);
		}
		public static Tweener DOFillAmount(this Image i, float endValue, float duration)
		{
			float from = 0;
			return To(i, duration, () => from = i.fillAmount, e => i.fillAmount = from + (endValue - from) * e);
		}
		public static Tweener DOColor(this Graphic g, Color endValue, float duration)
		{
			Color from = default;
			return To(g, duration, () => from = g.color, e => g.color = Color.LerpUnclamped(from, endValue, e));
		}

		// ---- control by target ----
		public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
		public static int DOPause(this Component target) => DOTween.Pause(target, true);
		public static int DOPlay(this Component target) => DOTween.Pause(target, false);
	}
}
