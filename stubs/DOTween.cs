// Stand-in for DOTween (DG.Tweening): the tweens the scripts start run on the engine's frames, moved
// by a hidden updater object; DOTweenAnimation keeps only whether its animation plays.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tweener
	{
		internal Transform target;
		internal float duration, elapsed;
		internal Vector3 start, end;
		internal Func<float, Vector3> wave = t => Vector3.zero;
		internal Action<Vector3> set;
		TweenCallback done;

		/// <summary>
		/// Jumps to the end value and tweens back to where the target was.
		/// </summary>
		public Tweener From()
		{
			(start, end) = (end, start);
			set(start);
			return this;
		}

		public Tweener OnComplete(TweenCallback callback)
		{
			done = callback;
			return this;
		}

		internal bool step(float dt)
		{
			if (!target) return false;
			elapsed += dt;
			float t = Mathf.Clamp01(elapsed / duration);
			set(Vector3.Lerp(start, end, t) + wave(t));
			if (t < 1) return true;
			done?.Invoke();
			return false;
		}
	}

	public static class ShortcutExtensions
	{
		static readonly List<Tweener> tweens = new List<Tweener>();
		static GameObject updater;

		class Updater : MonoBehaviour
		{
			void Update()
			{
				foreach (var t in tweens.ToArray()) if (!t.step(Time.deltaTime)) tweens.Remove(t);
			}
		}

		static Tweener add(Tweener t)
		{
			if (!updater)
			{
				updater = new GameObject("[DOTween]");
				updater.AddComponent<Updater>();
				UnityEngine.Object.DontDestroyOnLoad(updater);
			}
			tweens.Add(t);
			return t;
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			var p = target.localPosition;
			return add(new Tweener { target = target, duration = duration, start = p, end = new Vector3(endValue, p.y, p.z), set = v => target.localPosition = v });
		}

		/// <summary>
		/// Shakes the scale by punch, fading out, and ends on the scale it started from.
		/// </summary>
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			var s = target.localScale;
			return add(new Tweener { target = target, duration = duration, start = s, end = s, set = v => target.localScale = v,
				wave = t => punch * (MathF.Sin(t * MathF.PI * vibrato) * (1 - t)) });
		}
	}

	public class DOTweenAnimation : MonoBehaviour
	{
		public bool isPlaying;
		public void DOPause() => isPlaying = false;
		public void DORestart(bool fromHere = false) => isPlaying = true;
		public void DOPlayForward() => isPlaying = true;
	}
}
