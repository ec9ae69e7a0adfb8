// Stand-in for DOTween's shortcut extensions on engine objects (own code, written from the game's calls).
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
		{
			PunchTweener tween = new PunchTweener(target, punch, duration, vibrato, elasticity, snapping);
			DOTween.Add(tween);
			return tween;
		}

		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			PunchScaleTweener tween = new PunchScaleTweener(target, punch, duration, vibrato, elasticity);
			DOTween.Add(tween);
			return tween;
		}

		/// <summary>
		/// This stub ignores pathType, pathMode, resolution and gizmoColor and always follows
		/// straight segments. DOTween uses gizmoColor to draw the path in the editor and pathMode
		/// to orient the target.
		/// </summary>
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.TopDown2D, int resolution = 10, Color? gizmoColor = null)
		{
			PathTweener tween = new PathTweener(target, path, duration);
			DOTween.Add(tween);
			return tween;
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			MoveTweener tween = new MoveTweener(target, endValue, duration, snapping);
			DOTween.Add(tween);
			return tween;
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			MoveTweener tween = new MoveTweener(target, endValue, duration, snapping, true);
			DOTween.Add(tween);
			return tween;
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			RotateTweener tween = new RotateTweener(target, endValue, duration);
			DOTween.Add(tween);
			return tween;
		}
	}
}
