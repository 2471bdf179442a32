// Stand-in of the Unity engine: MonoBehaviour, with coroutines, Invoke and the engine messages.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled;

		public bool useGUILayout { get; set; } = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Messages.CallForCoroutine(this, methodName, value);
			return routine != null ? Scheduler.Start(this, routine, methodName) : null;
		}
		public void StopCoroutine(string methodName) { Scheduler.Stop(this, methodName); }
		public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(this, routine); }
		public void StopCoroutine(Coroutine routine) { Scheduler.Stop(routine); }
		public void StopAllCoroutines() { Scheduler.StopAll(this); }

		public void Invoke(string methodName, float time) { Scheduler.Invoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Scheduler.Invoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Scheduler.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Scheduler.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Scheduler.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Scheduler.IsInvoking(this, methodName); }
	}
}
