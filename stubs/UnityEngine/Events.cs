// Stand-in for the Unity engine's UnityEngine.Events (no engine here): UnityAction delegates and UnityEvent with
// runtime listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);
		public void RemoveAllListeners() => calls.Clear();
		// Listeners added or removed by a listener take effect from the next Invoke, as in Unity.
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}
}
