// Stand-in for the Unity player loop: the host side (the start and the tests) registers a builder
// for each scene, drives the frames and sees whether Application.Quit was asked.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// The current scene's objects, with those kept by DontDestroyOnLoad; prefabs are not in it.
		/// </summary>
		public static List<GameObject> objects = new List<GameObject> ();
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		public static bool quit;
		internal static int pendingLevel = -1;
		internal static double time;
		internal static int frameCount;

		public static void Prefab (GameObject prefab)
		{
			objects.Remove (prefab);
		}

		/// <summary>
		/// One frame: a level asked for since the last frame is loaded, Start runs once for each
		/// behaviour of an active object before its first Update, then Update, then the due invokes
		/// and coroutines.
		/// </summary>
		public static void Frame (float deltaTime)
		{
			LoadLevel ();
			frameCount++;
			time += deltaTime;
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> starting;
			while ((starting = Behaviours (false)).Count > 0) {
				foreach (MonoBehaviour behaviour in starting) {
					behaviour.started = true;
					behaviour.Call ("Start");
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours (true)) {
				if (behaviour.gameObject.active && !behaviour.gameObject.destroyed) {
					behaviour.Call ("Update");
				}
			}
			foreach (GameObject gameObject in objects.ToArray ()) {
				foreach (Component component in gameObject.components.ToArray ()) {
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && behaviour.started) {
						behaviour.RunTimers ();
					}
				}
			}
		}

		static List<MonoBehaviour> Behaviours (bool started)
		{
			List<MonoBehaviour> found = new List<MonoBehaviour> ();
			foreach (GameObject gameObject in objects.ToArray ()) {
				foreach (Component component in gameObject.components) {
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (gameObject.active && behaviour != null && behaviour.enabled && behaviour.started == started) {
						found.Add (behaviour);
					}
				}
			}
			return found;
		}

		static void LoadLevel ()
		{
			if (pendingLevel < 0) {
				return;
			}
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject gameObject in objects.ToArray ()) {
				if (!gameObject.kept) {
					Object.Destroy (gameObject);
				}
			}
			Application.loadedLevel = level;
			Console.WriteLine ("Scene " + level + " loaded");
			scenes [level] ();
		}
	}
}
