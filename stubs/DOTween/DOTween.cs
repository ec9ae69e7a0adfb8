// Stand-in for DOTween's DOTween class (own code, written from the game's calls): it holds the running
// tweens and advances them once per frame on Engine.Tick by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> running = new List<Tween>();

		static DOTween() { Engine.Tick += Update; }

		internal static void Add(Tween tween) { running.Add(tween); }

		public static Ease defaultEaseType;

		public static int Complete(object id, bool withCallbacks) { return Complete(id); }

		/// Stops every tween with this id where it is (or sends it to its end when complete is true).
		public static int Kill(object id, bool complete = false)
		{
			int count = 0;
			foreach (Tween tween in running.ToArray()) {
				if (!Equals(tween.id, id) || !running.Contains(tween)) continue;
				if (complete) Finish(tween); else running.Remove(tween);
				count++;
			}
			return count;
		}

		public static int CompleteAll(bool withCallbacks = false)
		{
			int count = 0;
			foreach (Tween tween in running.ToArray()) if (running.Contains(tween)) { Finish(tween); count++; }
			return count;
		}

		public static int KillAll(bool complete = false)
		{
			int count = running.Count;
			if (complete) CompleteAll(); else running.Clear();
			return count;
		}

		/// Sends every tween with this id to its end at once and calls its OnComplete.
		/// Returns how many were completed.
		public static int Complete(object id)
		{
			int count = 0;
			foreach (Tween tween in running.ToArray()) {
				if (Equals(tween.id, id) && running.Contains(tween)) {
					Finish(tween);
					count++;
				}
			}
			return count;
		}

		static void Update()
		{
			foreach (Tween tween in running.ToArray()) {
				if (!running.Contains(tween)) continue;
				if (tween.TargetDestroyed) { running.Remove(tween); continue; }
				tween.elapsed += Time.deltaTime;
				// A small margin, so that summed float steps (50 x 0.02) reach a 1 s duration.
				if (tween.elapsed >= tween.duration - 0.0001f) Finish(tween);
				else { float t = tween.elapsed / tween.duration * tween.loops; tween.Apply(tween.loops > 1 ? t - MathF.Floor(t) : t); }
			}
		}

		static void Finish(Tween tween)
		{
			running.Remove(tween);
			if (tween.TargetDestroyed) return;
			tween.Apply(1f);
			if (tween.onComplete != null) tween.onComplete();
		}
	}

	public enum Ease { Linear }
	public enum PathType { Linear }
	public enum PathMode { TopDown2D }
}
