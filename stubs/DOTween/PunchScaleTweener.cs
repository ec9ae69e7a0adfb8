// Stand-in for DOTween's punch-scale tween (own code): the target's local scale swings about where it
// started, the swing fading to rest at the end; swings backwards are scaled by elasticity.
using System;
using UnityEngine;

namespace DG.Tweening
{
	class PunchScaleTweener : Tweener
	{
		Transform transform;
		Vector3 start, punch;
		int vibrato;
		float elasticity;

		public PunchScaleTweener(Transform transform, Vector3 punch, float duration, int vibrato, float elasticity)
		{
			this.transform = transform;
			target = transform;
			start = transform.localScale;
			this.punch = punch;
			this.duration = duration;
			this.vibrato = vibrato;
			this.elasticity = elasticity;
		}

		internal override void Apply(float t)
		{
			float swing = t >= 1f ? 0f : MathF.Sin(t * vibrato * MathF.PI) * (1f - t);
			if (swing < 0f) swing *= elasticity;
			transform.localScale = start + punch * swing;
		}
	}
}
