// Stand-in for the Unity Ads package's UnityEngine.Advertisements (no ad service here): Initialize makes every
// placement ready; Show reports Finished to the result callback on the next frame, never inside Show. The state
// lives on a hidden DontDestroyOnLoad object, so Engine.Reset (which destroys it) clears it.
using System;
using System.Collections;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		class State : MonoBehaviour
		{
			public bool initialized, showing;
		}

		static State state;

		static State Driver
		{
			get
			{
				if (!state)
				{
					var go = new GameObject("[Advertisement]");
					Object.DontDestroyOnLoad(go);
					state = go.AddComponent<State>();
				}
				return state;
			}
		}

		public static bool isShowing => state && state.showing;

		public static void Initialize(string gameId) => Driver.initialized = true;

		public static bool IsReady(string placementId = null) => state && state.initialized;

		public static void Show(string placementId, ShowOptions options)
		{
			Driver.showing = true;
			state.StartCoroutine(Report(options));
		}

		static IEnumerator Report(ShowOptions options)
		{
			yield return null;
			state.showing = false;
			options.resultCallback(ShowResult.Finished);
		}
	}
}
