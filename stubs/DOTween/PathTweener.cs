// Stand-in for DOTween's path tween (own code, written from the game's calls): the target's world
// position goes from where it was through each waypoint in turn, at an even speed, over the duration.
using UnityEngine;

namespace DG.Tweening
{
	class PathTweener : Tweener
	{
		Transform transform;
		Vector3[] points;
		float[] lengths;
		float total;

		public PathTweener(Transform transform, Vector3[] path, float duration)
		{
			this.transform = transform;
			target = transform;
			this.duration = duration;
			points = new Vector3[path.Length + 1];
			points[0] = transform.position;
			path.CopyTo(points, 1);
			lengths = new float[path.Length];
			for (int i = 0; i < path.Length; i++) { lengths[i] = (points[i + 1] - points[i]).magnitude; total += lengths[i]; }
		}

		internal override void Apply(float t)
		{
			if (lengths.Length == 0) return;
			float d = t * total;
			for (int i = 0; i < lengths.Length; i++) {
				if (d <= lengths[i] || i == lengths.Length - 1) {
					float f = lengths[i] > 0f ? Mathf.Clamp(d / lengths[i], 0f, 1f) : 1f;
					transform.position = points[i] + (points[i + 1] - points[i]) * f;
					return;
				}
				d -= lengths[i];
			}
		}
	}
}
