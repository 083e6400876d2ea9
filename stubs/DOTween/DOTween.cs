// Replacement for DOTween (DG.Tweening): the tweens the code starts run over frames, then OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease { OutQuad, OutSine, OutBounce }

	public abstract class Tween
	{
		internal object target;
		internal float delay, duration, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal Action onComplete;
		internal bool started, done, independent;

		internal bool Step(float dt) { return Goto(elapsed + dt); }

		// Moves to the given time since the tween was started; returns true once finished.
		internal bool Goto(float time)
		{
			if (done) return true;
			elapsed = time;
			if (elapsed < delay) return false;
			if (!started) { started = true; Begin(); }
			float t = duration <= 0 ? 1 : (elapsed - delay) / duration;
			if (t >= 1) Finish(); else Apply(t);
			return done;
		}
		internal void Finish()
		{
			if (done) return;
			if (!started) { started = true; Begin(); }
			Apply(1);
			done = true;
			if (onComplete != null) onComplete();
		}
		internal virtual void Begin() { }
		internal abstract void Apply(float t);
		internal bool TargetGone { get { var o = target as UnityEngine.Object; return target is UnityEngine.Object && o == null; } }

		internal static float Eval(Ease e, float t)
		{
			switch (e) {
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.OutBounce:
					if (t < 1 / 2.75f) return 7.5625f * t * t;
					if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
					if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
					t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
				default: return 1 - (1 - t) * (1 - t); // OutQuad, DOTween's default ease
			}
		}
	}

	public class Tweener : Tween
	{
		readonly Action begin;
		readonly Action<float> apply;
		// begin reads the start value when the tween starts (after its delay); apply gets the eased 0..1.
		internal Tweener(object target, Action begin, Action<float> apply, float duration)
		{
			this.target = target; this.begin = begin; this.apply = apply; this.duration = duration;
			DOTween.Add(this);
		}
		internal override void Begin() { begin(); }
		internal override void Apply(float t) { if (!TargetGone) apply(Eval(ease, t)); }
	}

	public sealed class Sequence : Tween
	{
		readonly List<Tween> items = new List<Tween>();
		internal Sequence() { DOTween.Add(this); }
		public Sequence Append(Tween t)
		{
			DOTween.Remove(t);
			items.Add(t);
			duration += t.delay + t.duration;
			return this;
		}
		internal override void Apply(float t)
		{
			float time = t * duration, offset = 0;
			foreach (var item in items) {
				float span = item.delay + item.duration;
				if (time >= offset + span) item.Finish();
				else { if (time > offset) item.Goto(time - offset); break; }
				offset += span;
			}
		}
	}

	public static class DOTween
	{
		// Steps the live tweens each frame; a new one is made when Engine.Reset has destroyed the old one.
		class Driver : MonoBehaviour
		{
			internal readonly List<Tween> tweens = new List<Tween>();
			void Update()
			{
				foreach (var t in tweens.ToArray())
					if (t.TargetGone || t.Step(t.independent ? Time.unscaledDeltaTime : Time.deltaTime)) tweens.Remove(t);
			}
		}
		static Driver driver;
		static List<Tween> Live
		{
			get {
				if (driver == null) {
					var go = new GameObject("[DOTween]");
					UnityEngine.Object.DontDestroyOnLoad(go);
					driver = go.AddComponent<Driver>();
				}
				return driver.tweens;
			}
		}
		internal static void Add(Tween t) { Live.Add(t); }
		internal static void Remove(Tween t) { Live.Remove(t); }
		public static Sequence Sequence() { return new Sequence(); }

		internal static int Kill(object target, bool complete)
		{
			var hit = Live.FindAll(t => t.target == target);
			foreach (var t in hit) { Live.Remove(t); if (complete) t.Finish(); else t.done = true; }
			return hit.Count;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		// An independent tween runs on unscaled time, so it keeps moving while Time.timeScale is 0.
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }
		public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
		static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t)); }

		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			float a0 = 0;
			return new Tweener(target, () => a0 = target.color.a,
				t => { var c = target.color; c.a = Lerp(a0, endValue, t); target.color = c; }, duration);
		}
		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			Vector3 s0 = Vector3.zero, s1 = new Vector3(endValue, endValue, endValue);
			return new Tweener(target, () => s0 = target.localScale, t => target.localScale = Lerp(s0, s1, t), duration);
		}
		// DOMove and DOLocalMove: the code moves without snapping (snapping: false).
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping)
		{
			Vector3 p0 = Vector3.zero;
			// snapping is ignored here and in DOLocalMove; in DOTween, true rounds each position
			// value to a whole number.
			return new Tweener(target, () => p0 = target.position, t => target.position = Lerp(p0, endValue, t), duration);
		}
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping)
		{
			Vector3 p0 = Vector3.zero;
			return new Tweener(target, () => p0 = target.localPosition, t => target.localPosition = Lerp(p0, endValue, t), duration);
		}
		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			float y0 = 0;
			return new Tweener(target, () => y0 = target.localPosition.y, t => {
				var p = target.localPosition; p.y = Lerp(y0, endValue, t);
				if (snapping) p.y = (float)Math.Round(p.y);
				target.localPosition = p;
			}, duration);
		}
		public static int DOKill(this Component target, bool complete) { return DOTween.Kill(target, complete); }
	}
}
