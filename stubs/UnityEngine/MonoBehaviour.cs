// Stand-in for the Unity engine: MonoBehaviour's Invoke, InvokeRepeating, CancelInvoke and
// coroutines, run by Engine.Frame in game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		class Timer
		{
			public string method;
			public double due;
			public float repeatRate;
		}

		class Routine
		{
			public IEnumerator body;
			public double due;
			public int frame;
		}

		internal bool started;
		List<Timer> invokes = new List<Timer> ();
		List<Routine> routines = new List<Routine> ();

		public void Invoke (string methodName, float time)
		{
			InvokeRepeating (methodName, time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			invokes.Add (new Timer { method = methodName, due = Engine.time + time, repeatRate = repeatRate });
		}

		public void CancelInvoke (string methodName)
		{
			invokes.RemoveAll (t => t.method == methodName);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Step (new Routine { body = routine });
		}

		public void StartCoroutine (string methodName)
		{
			StartCoroutine ((IEnumerator)GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (this, null));
		}

		/// <summary>
		/// Fires the due invokes by name and steps each coroutine at most once a frame: after a
		/// WaitForSeconds once that much game time has passed, after any other yield on the next
		/// frame.
		/// </summary>
		internal void RunTimers ()
		{
			foreach (Timer timer in invokes.ToArray ()) {
				if (gameObject.destroyed || !invokes.Contains (timer) || timer.due > Engine.time + 1e-6) {
					continue;
				}
				if (timer.repeatRate > 0) {
					timer.due += timer.repeatRate;
				} else {
					invokes.Remove (timer);
				}
				Call (timer.method);
			}
			foreach (Routine routine in routines.ToArray ()) {
				if (!gameObject.destroyed && routine.frame < Engine.frameCount && routine.due <= Engine.time + 1e-6) {
					Step (routine);
				}
			}
		}

		void Step (Routine routine)
		{
			routines.Remove (routine);
			try {
				if (!routine.body.MoveNext ()) {
					return;
				}
			} catch (Exception e) {
				Debug.Log (e);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.due = Engine.time + (wait == null ? 0 : wait.seconds);
			routine.frame = Engine.frameCount;
			routines.Add (routine);
		}

		/// <summary>
		/// Calls a method by name, private ones too; an exception is logged and the game goes on,
		/// as in Unity.
		/// </summary>
		internal void Call (string methodName, object value = null)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) {
				return;
			}
			try {
				method.Invoke (this, method.GetParameters ().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}

		internal override Component Clone ()
		{
			MonoBehaviour clone = (MonoBehaviour)base.Clone ();
			clone.started = false;
			clone.invokes = new List<Timer> ();
			clone.routines = new List<Routine> ();
			return clone;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
