// Stand-in for the DOTween tween library (DG.Tweening): a plain replacement written from the game's
// calls. A tween waits its delay, takes its start value, moves the value to the end over its
// duration (the curve stays linear whatever the ease), then calls OnComplete. A tween of a destroyed
// object stops; killing or adding tweens inside a callback is safe.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, InBounce, OutBounce, InCirc, OutCirc, InOutCubic, InOutBack, OutBack, InOutSine, OutSine }

	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	public class Tweener
	{
		internal UnityEngine.Object target;
		internal float delay, duration, elapsed;
		internal Func<Action<float>> begin;
		internal bool over;
		Action<float> apply;
		TweenCallback complete;

		public Tweener SetDelay(float delay) { this.delay = delay; return this; }
		public Tweener SetEase(Ease ease) => this;
		public Tweener OnComplete(TweenCallback action) { complete = action; return this; }

		internal void Step(float dt)
		{
			if (!target) { over = true; return; }
			elapsed += dt;
			if (elapsed < delay) return;
			Finish(duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration));
		}

		internal void Finish(float f)
		{
			apply ??= begin();
			apply(f);
			if (f < 1) return;
			over = true;
			complete?.Invoke();
		}
	}

	public static class DOTween
	{
		static List<Tweener> tweens = new List<Tweener>();

		/// <summary>Kills every running tween; with complete, each jumps to its end and completes first.</summary>
		public static int Kill(bool complete = false)
		{
			var killed = tweens;
			tweens = new List<Tweener>();
			foreach (var t in killed)
			{
				if (complete && !t.over && t.target) t.Finish(1);
				t.over = true;
			}
			return killed.Count;
		}

		internal static Tweener Add(UnityEngine.Object target, float duration, Func<Action<float>> begin)
		{
			var t = new Tweener { target = target, duration = duration, begin = begin };
			tweens.Add(t);
			return t;
		}

		internal static void Update(float dt)
		{
			foreach (var t in tweens.ToArray())
				if (!t.over) t.Step(dt);
			tweens.RemoveAll(t => t.over);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
			DOTween.Add(t, duration, () => { var s = t.position; return f => t.position = Vector3.Lerp(s, endValue, f); });

		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
			DOTween.Add(t, duration, () => { var s = t.localPosition; return f => t.localPosition = Vector3.Lerp(s, endValue, f); });

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
			DOTween.Add(t, duration, () => { var s = t.localScale; return f => t.localScale = Vector3.Lerp(s, endValue, f); });

		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			DOTween.Add(t, duration, () => { var s = t.localEulerAngles; return f => t.localEulerAngles = Vector3.Lerp(s, endValue, f); });

		public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) =>
			DOTween.Add(r, duration, () => { var s = r.color; return f => r.color = Color.Lerp(s, endValue, f); });
	}
}
