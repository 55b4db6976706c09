// Stand-in for the DOTween package's DG.Tweening (not on this machine): DOScale and DOAnchorPos tween linearly on
// scaled time (SetEase is kept and ignored) and call OnComplete at the end; like the real package, a hidden
// DontDestroyOnLoad object's Update drives them. A 0 s tween completes at its first update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { OutBack, InOutBack }

	public class Tweener
	{
		readonly Component target;
		readonly float duration;
		readonly Func<Action<float>> start;
		Action<float> apply;
		float time;
		TweenCallback onComplete;

		// start is called at the first update: it takes the start value and returns what applies a 0..1 progress.
		internal Tweener(Component target, float duration, Func<Action<float>> start)
		{
			this.target = target;
			this.duration = duration;
			this.start = start;
			DOTweenComponent.Add(this);
		}

		public Tweener SetEase(Ease ease) => this;

		public Tweener OnComplete(TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		// One update; true once the tween is done or its target is destroyed.
		internal bool Update(float deltaTime)
		{
			if (!target) return true;
			apply ??= start();
			time += deltaTime;
			// Done within the engine's time tolerance, as its WaitForSeconds and Invoke are.
			float k = time < duration - Engine.Eps ? time / duration : 1;
			apply(k);
			if (k < 1) return false;
			onComplete?.Invoke();
			return true;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, float endValue, float duration) => new Tweener(target, duration, () =>
		{
			Vector3 from = target.localScale, to = new Vector3(endValue, endValue, endValue);
			return k => target.localScale = k < 1 ? Vector3.Lerp(from, to, k) : to;
		});

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) => new Tweener(target, duration, () =>
		{
			Vector2 from = target.anchoredPosition;
			return k => target.anchoredPosition = k < 1 ? Vector2.Lerp(from, endValue, k) : endValue;
		});
	}

	// The hidden object that drives the tweens; made when first needed, again after Engine.Reset destroyed it.
	class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent driver;
		readonly List<Tweener> tweens = new List<Tweener>();

		internal static void Add(Tweener tween)
		{
			if (!driver)
			{
				var go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				driver = go.AddComponent<DOTweenComponent>();
			}
			driver.tweens.Add(tween);
		}

		void Update()
		{
			for (int i = 0; i < tweens.Count; i++)
				if (tweens[i].Update(Time.deltaTime)) tweens.RemoveAt(i--);
		}
	}
}
