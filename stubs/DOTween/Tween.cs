// Stand-in for DOTween's Tween, Tweener and TweenCallback (own code, written from the game's calls):
// a tween moves its target over a duration; Apply(t) sets the target for t in 0..1.
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal object id;
		internal TweenCallback onComplete;
		internal float duration;
		internal float elapsed;
		internal int loops = 1;
		internal Object target;

		internal bool TargetDestroyed { get { return target == null; } }

		internal abstract void Apply(float t);
	}

	public abstract class Tweener : Tween
	{
	}
}
