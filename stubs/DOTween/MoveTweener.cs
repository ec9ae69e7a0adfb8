// Stand-in for DOTween's move tween (own code, written from the game's calls): the target's world
// position goes from where it was to the end value over the duration, optionally snapped to whole units.
using System;
using UnityEngine;

namespace DG.Tweening
{
	class MoveTweener : Tweener
	{
		Transform transform;
		Vector3 start, end;
		bool snapping;

		public MoveTweener(Transform transform, Vector3 end, float duration, bool snapping)
		{
			this.transform = transform;
			target = transform;
			start = transform.position;
			this.end = end;
			this.duration = duration;
			this.snapping = snapping;
		}

		internal override void Apply(float t)
		{
			Vector3 p = start + (end - start) * t;
			if (snapping) p = new Vector3(MathF.Round(p.x), MathF.Round(p.y), MathF.Round(p.z));
			transform.position = p;
		}
	}
}
