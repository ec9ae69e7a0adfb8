// Stand-in for DOTween's move and local rotate tweens (own code, written from the game's calls): the target's
// world (or local) position goes from where it was to the end value over the duration, optionally snapped to
// whole units; a rotation turns the local Euler angles the shortest way to the end value.
using System;
using UnityEngine;

namespace DG.Tweening
{
	class MoveTweener : Tweener
	{
		Transform transform;
		Vector3 start, end;
		bool snapping, local;

		public MoveTweener(Transform transform, Vector3 end, float duration, bool snapping, bool local = false)
		{
			this.transform = transform;
			target = transform;
			start = local ? transform.localPosition : transform.position;
			this.end = end;
			this.duration = duration;
			this.snapping = snapping;
			this.local = local;
		}

		internal override void Apply(float t)
		{
			Vector3 p = start + (end - start) * t;
			if (snapping) p = new Vector3(MathF.Round(p.x), MathF.Round(p.y), MathF.Round(p.z));
			if (local) transform.localPosition = p;
			else transform.position = p;
		}
	}

	public enum RotateMode { Fast }

	class RotateTweener : Tweener
	{
		Transform transform;
		Vector3 start, turn;

		public RotateTweener(Transform transform, Vector3 end, float duration)
		{
			this.transform = transform;
			target = transform;
			start = transform.localEulerAngles;
			turn = new Vector3(Shortest(end.x - start.x), Shortest(end.y - start.y), Shortest(end.z - start.z));
			this.duration = duration;
		}

		static float Shortest(float d) { d %= 360f; return d > 180f ? d - 360f : d < -180f ? d + 360f : d; }

		internal override void Apply(float t) { transform.localEulerAngles = start + turn * t; }
	}
}
