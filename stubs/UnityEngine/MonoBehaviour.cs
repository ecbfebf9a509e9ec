// Stand-in for the Unity engine: MonoBehaviour (Invoke, coroutines, print; lifecycle calls come from Engine).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnabled, started;

		public MonoBehaviour() { }

		public static void print(object message) { Debug.Log(message); }

		// Invoke by method name (private too), on scaled time.
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		// The first step runs at once; the coroutine dies with this behaviour or when its object is deactivated.
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		// An overloaded name takes the parameterless method without a value, else the one taking the value;
		// a method without parameter ignores the value; a void method is just called.
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.Pick(Engine.Methods(GetType(), methodName), value);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (m.ReturnType != typeof(IEnumerator))
			{
				Engine.Call(this, m, value);
				return null;
			}
			IEnumerator routine = Engine.Call(this, m, value) as IEnumerator;
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.routine == routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }
	}
}
