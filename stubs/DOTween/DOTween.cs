// Stand-in for the DOTween tween library (DG.Tweening): path and scale tweens that move their transform each step
// at constant speed, with loops, pause and a completion callback; a tween dies with its target.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum Ease { Linear }
	public enum LoopType { Restart }
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Full3D, TopDown2D }

	public class Tweener
	{
		internal Transform target;
		internal float duration, elapsed;
		internal int loops = 1;
		internal bool paused;
		internal Action<float> apply;
		internal TweenCallback onComplete;

		public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart) { this.loops = loops; return this; }
		public Tweener SetEase(Ease ease) => this;
		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
	}

	public static class DOTween
	{
		internal static readonly List<Tweener> tweens = new List<Tweener>();

		internal static Tweener Add(Transform target, float duration, Action<float> apply)
		{
			Tweener t = new Tweener { target = target, duration = duration, apply = apply };
			tweens.Add(t);
			return t;
		}

		internal static void Step(float dt)
		{
			foreach (Tweener t in tweens.ToList())
			{
				if (t.target == null) { tweens.Remove(t); continue; }
				if (t.paused) continue;
				t.elapsed += dt;
				if (t.loops >= 0 && t.elapsed >= t.duration * Math.Max(t.loops, 1) - 1e-4f)
				{
					t.apply(1);
					tweens.Remove(t);
					t.onComplete?.Invoke();
				}
				else t.apply(t.elapsed % t.duration / t.duration);
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			Vector3 start = target.localScale;
			return DOTween.Add(target, duration, f => target.localScale = Vector3.Lerp(start, new Vector3(endValue, endValue, endValue), f));
		}

		public static int DOPause(this Transform target)
		{
			List<Tweener> found = DOTween.tweens.Where(t => t.target == target).ToList();
			found.ForEach(t => t.paused = true);
			return found.Count;
		}

		/// <summary>From the current local position through the waypoints, at constant speed along the path.</summary>
		public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
			PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			List<Vector3> points = new List<Vector3> { target.localPosition };
			points.AddRange(path);
			if (pathType == PathType.CatmullRom) points = CatmullRom(points, resolution);
			float[] at = new float[points.Count];
			for (int i = 1; i < points.Count; i++) at[i] = at[i - 1] + Vector3.Distance(points[i - 1], points[i]);
			return DOTween.Add(target, duration, f =>
			{
				float d = f * at[at.Length - 1];
				int i = 1;
				while (i < at.Length - 1 && at[i] < d) i++;
				float span = at[i] - at[i - 1];
				target.localPosition = Vector3.Lerp(points[i - 1], points[i], span > 0 ? (d - at[i - 1]) / span : 1);
			});
		}

		static List<Vector3> CatmullRom(List<Vector3> p, int resolution)
		{
			List<Vector3> curve = new List<Vector3> { p[0] };
			for (int i = 0; i < p.Count - 1; i++)
			{
				Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, p.Count - 1)];
				for (int s = 1; s <= resolution; s++)
				{
					float t = (float)s / resolution, t2 = t * t, t3 = t2 * t;
					curve.Add(0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t2 + (3 * p1 - p0 - 3 * p2 + p3) * t3));
				}
			}
			return curve;
		}
	}
}

namespace DG.Tweening.Core
{
	// Only imported by src/; a namespace exists for the compiler once it holds a type.
	internal static class Namespace { }
}
namespace DG.Tweening.Plugins
{
	// Only imported by src/; a namespace exists for the compiler once it holds a type.
	internal static class Namespace { }
}
namespace DG.Tweening.Plugins.Core.PathCore
{
	// Only imported by src/; a namespace exists for the compiler once it holds a type.
	internal static class Namespace { }
}
namespace DG.Tweening.Plugins.Options
{
	// Only imported by src/; a namespace exists for the compiler once it holds a type.
	internal static class Namespace { }
}
