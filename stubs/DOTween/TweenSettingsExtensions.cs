// Stand-in for DOTween's chained tween settings (own code, written from the game's calls).
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetId<T>(this T t, object id) where T : Tween
		{
			t.id = id;
			return t;
		}

		/// Plays the tween that many times in a row (the duration grows to match).
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			if (loops > 1) { t.duration *= loops / t.loops; t.loops = loops; }
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}
}
