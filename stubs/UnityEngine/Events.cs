// Stand-in for the Unity engine: UnityEvent and UnityAction.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		/// <summary>
		/// Calls the listeners there were when it began.
		/// </summary>
		public void Invoke()
		{
			foreach(UnityAction listener in listeners.ToArray()){
				listener();
			}
		}
	}
}
