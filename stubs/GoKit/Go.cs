// Stand-in for GoKit's Go, GoTweenConfig, GoLoopType and GoShakeType (own code, written from the game's
// calls): a tween moves a transform over a duration on Engine.Tick; it may loop (-1 = for ever) and
// ping-pong; a shake jolts the position by up to the given amount and puts it back at the end.
using System.Collections.Generic;
using UnityEngine;

public enum GoLoopType { PingPong }

public enum GoShakeType { Vector, Position }

// Tween handle types that the puzzle board only declares fields of.
public class AbstractGoTween { }

public class GoTweenChain : AbstractGoTween { }

public class GoTweenConfig
{
	internal bool hasPosition, positionRelative, hasLocalPosition, localPositionRelative, hasRotation, rotationRelative, hasShake, shakeLocal;
	internal Vector3 positionEnd, localPositionEnd, rotationEnd, shakeAmount;
	internal int shakeFrameMod = 1;
	internal int iterations = 1;
	internal GoLoopType loopType;

	public GoTweenConfig position(Vector3 endValue, bool isRelative)
	{
		hasPosition = true;
		positionEnd = endValue;
		positionRelative = isRelative;
		return this;
	}

	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative)
	{
		hasLocalPosition = true;
		localPositionEnd = endValue;
		localPositionRelative = isRelative;
		return this;
	}

	public GoTweenConfig rotation(Vector3 endValue, bool isRelative)
	{
		hasRotation = true;
		rotationEnd = endValue;
		rotationRelative = isRelative;
		return this;
	}

	/// frameMod: a new jolt every frameMod frames. useLocalProperties: local position, else world position.
	public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType, int frameMod, bool useLocalProperties)
	{
		hasShake = true;
		shakeAmount = shakeMagnitude;
		shakeFrameMod = Mathf.Max(1, frameMod);
		shakeLocal = useLocalProperties;
		return this;
	}

	public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType)
	{
		return shake(shakeMagnitude, shakeType, 1, false);
	}

	/// iterations: how many runs, -1 for ever.
	public GoTweenConfig setIterations(int iterations, GoLoopType loopType)
	{
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}
}

public static class Go
{
	static readonly List<GoTween> running = new List<GoTween>();

	static Go() { Engine.Tick += Update; }

	/// Tweens the target (a transform, or the transform of the component given) for duration seconds.
	public static void to(object target, float duration, GoTweenConfig config)
	{
		Transform t = target as Transform;
		if (t == null && target is Component) t = ((Component)target).transform;
		if (t == null) { Debug.LogWarning("Go.to: target " + target + " is not a transform"); return; }
		running.Add(new GoTween(t, duration, config));
	}

	static void Update()
	{
		foreach (GoTween tween in running.ToArray())
			if (!tween.Step(Time.deltaTime)) running.Remove(tween);
	}

	sealed class GoTween
	{
		readonly Transform target;
		readonly float duration;
		readonly GoTweenConfig config;
		readonly Vector3 startPosition, startLocalPosition, startEulers, startShakePosition;
		float elapsed;
		int iteration, frames;

		public GoTween(Transform target, float duration, GoTweenConfig config)
		{
			this.target = target;
			this.duration = Mathf.Max(duration, 0.0001f);
			this.config = config;
			startPosition = target.position;
			startLocalPosition = target.localPosition;
			startEulers = target.eulerAngles;
			startShakePosition = config.shakeLocal ? target.localPosition : target.position;
		}

		// One frame; false when the tween is over (or its target is gone).
		public bool Step(float dt)
		{
			if (target == null) return false;
			elapsed += dt;
			frames++;
			// A small margin, so that summed float steps reach the duration.
			bool runDone = elapsed >= duration - 0.0001f;
			float t = runDone ? 1f : elapsed / duration;
			// Ping-pong: every second run goes back.
			if (config.loopType == GoLoopType.PingPong && config.iterations != 1 && iteration % 2 == 1) t = 1f - t;
			Apply(t, runDone);
			if (!runDone) return true;
			iteration++;
			elapsed = 0f;
			return config.iterations < 0 || iteration < config.iterations;
		}

		void Apply(float t, bool runDone)
		{
			if (config.hasPosition)
				target.position = Vector3.Lerp(startPosition, config.positionRelative ? startPosition + config.positionEnd : config.positionEnd, t);
			if (config.hasLocalPosition)
			{
				Vector3 end = config.localPositionRelative ? startLocalPosition + config.localPositionEnd : config.localPositionEnd;
				target.localPosition = Vector3.Lerp(startLocalPosition, end, t);
			}
			if (config.hasRotation)
			{
				Vector3 end = config.rotationRelative ? startEulers + config.rotationEnd : config.rotationEnd;
				target.eulerAngles = Vector3.Lerp(startEulers, end, t);
			}
			if (config.hasShake)
			{
				Vector3 p = startShakePosition;
				if (!runDone && frames % config.shakeFrameMod == 0)
				{
					// The jolt fades out over the run.
					Vector3 a = config.shakeAmount * (1f - t);
					p = p + new Vector3(Random.Range(-a.x, a.x), Random.Range(-a.y, a.y), Random.Range(-a.z, a.z));
				}
				if (config.shakeLocal) target.localPosition = p;
				else target.position = p;
			}
		}
	}
}

/// GoKit's shortcut on a transform: tweens its world position.
public static class GoKitTweenExtensions
{
	public static void positionTo(this Transform self, float duration, Vector3 endValue, bool isRelative)
	{
		Go.to(self, duration, new GoTweenConfig().position(endValue, isRelative));
	}
}
