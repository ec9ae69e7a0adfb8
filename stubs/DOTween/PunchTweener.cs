// Stand-in for DOTween's punch tween (own code): the target's local position swings about where it
// started, the swing fading to rest at the end; swings backwards are scaled by elasticity.
using System;
using UnityEngine;

namespace DG.Tweening
{
	class PunchTweener : Tweener
	{
		Transform transform;
		Vector3 start, punch;
		int vibrato;
		float elasticity;
		bool snapping;

		public PunchTweener(Transform transform, Vector3 punch, float duration, int vibrato, float elasticity, bool snapping)
		{
			this.transform = transform;
			target = transform;
			start = transform.localPosition;
			this.punch = punch;
			this.duration = duration;
			this.vibrato = vibrato;
			this.elasticity = elasticity;
			this.snapping = snapping;
		}

		internal override void Apply(float t)
		{
			float swing = t >= 1f ? 0f : MathF.Sin(t * vibrato * MathF.PI) * (1f - t);
			if (swing < 0f) swing *= elasticity;
			Vector3 p = start + punch * swing;
			if (snapping) p = new Vector3(MathF.Round(p.x), MathF.Round(p.y), MathF.Round(p.z));
			transform.localPosition = p;
		}
	}
}
