// Stand-in for the Unity engine's player loop, time, input, platform, PlayerPrefs and Resources.
// Not Unity's code: the members that the game's scripts call, and the few the host needs (Engine,
// the input setters, Resources.Add) to run frames, feed input and reset the static state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host's side: one call runs a frame as Unity's player loop does, another resets everything.
	public static class Engine
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public double until;
		}

		private class Repeat
		{
			public MonoBehaviour owner;
			public string method;
			public double next;
			public float rate;
		}

		private static int frame;
		private static List<Routine> routines = new List<Routine>();
		private static List<Repeat> repeats = new List<Repeat>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void RunFrame()
		{
			frame++;
			// Every frame counts as exactly 1/60 second times timeScale, whereas Unity measures
			// real frame time.
			Time.deltaTime = Time.timeScale / 60f;
			Time.now += Time.deltaTime;
			List<MonoBehaviour> live;
			while ((live = Live()).Exists(b => !b.started))
			{
				foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			Triggers();
			live.ForEach(b => Send(b, "Update"));
			foreach (Routine routine in routines.ToArray())
			{
				if (frame >= routine.frame && Time.now >= routine.until)
				{
					Step(routine);
				}
			}
			foreach (Repeat repeat in repeats.ToArray())
			{
				for (; repeat.next <= Time.now; repeat.next += repeat.rate)
				{
					Send(repeat.owner, repeat.method);
				}
			}
			Live().ForEach(b => Send(b, "LateUpdate"));
			Input.EndFrame();
		}

		public static void Reset()
		{
			GameObject.all.Clear();
			routines.Clear();
			repeats.Clear();
			touching.Clear();
			frame = 0;
			Time.now = 0;
			Time.timeScale = 1f;
			Input.Reset();
			PlayerPrefs.strings.Clear();
			Resources.assets.Clear();
			Application.isMobilePlatform = false;
			Screen.SetResolution(0, 0, false);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate)
		{
			repeats.Add(new Repeat { owner = owner, method = method, next = Time.now + time, rate = rate });
		}

		// A coroutine runs to its next yield: null waits a frame, WaitForSeconds scaled seconds.
		private static void Step(Routine routine)
		{
			if (!routine.owner.gameObject.activeInHierarchy || !routine.steps.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.frame = frame + 1;
			routine.until = wait == null ? 0 : Time.now + wait.seconds;
		}

		private static List<MonoBehaviour> Live()
		{
			return GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		// Messages are found by name, private ones too, and go only to active, enabled scripts.
		private static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			if (!behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
			{
				return;
			}
			for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
				{
					method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
			}
		}

		// Overlapping colliders, at least one of them on a Rigidbody, send trigger messages to both objects.
		private static void Triggers()
		{
			List<Collider> colliders = GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					// There is no isTrigger check here: any overlapping pair gets trigger
					// messages, once per frame before Update, whereas Unity sends them only when a
					// collider is a trigger, and in its physics step.
					if ((HasBody(colliders[i]) || HasBody(colliders[j])) && colliders[i].bounds.Overlaps(colliders[j].bounds))
					{
						now.Add((colliders[i], colliders[j]));
					}
				}
			}
			foreach ((Collider, Collider) pair in now)
			{
				Pair(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			}
			foreach ((Collider, Collider) pair in touching.Where(p => !now.Contains(p)))
			{
				Pair(pair, "OnTriggerExit");
			}
			touching = now;
		}

		private static bool HasBody(Collider collider)
		{
			for (Transform transform = collider.transform; transform != null; transform = transform.parent)
			{
				if (transform.GetComponent<Rigidbody>() != null)
				{
					return true;
				}
			}
			return false;
		}

		private static void Pair((Collider, Collider) pair, string message)
		{
			foreach (MonoBehaviour behaviour in pair.Item1.gameObject.components.OfType<MonoBehaviour>().ToArray())
			{
				Send(behaviour, message, pair.Item2);
			}
			foreach (MonoBehaviour behaviour in pair.Item2.gameObject.components.OfType<MonoBehaviour>().ToArray())
			{
				Send(behaviour, message, pair.Item1);
			}
		}
	}

	public static class Time
	{
		internal static double now;

		public static float deltaTime { get; internal set; }

		public static float timeScale { get; set; } = 1f;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Only these three keys exist, unlike Unity's full key set, so only these names can be parsed.
	/// </summary>
	public enum KeyCode
	{
		E,
		K,
		P
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }

		public Vector2 position { get; set; }

		public TouchPhase phase { get; set; }
	}

	// The host sets the axes, keys and touches; a key is down or up only in the frame after it changes.
	public static class Input
	{
		private static Dictionary<string, float> axes = new Dictionary<string, float>();
		private static HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static HashSet<KeyCode> down = new HashSet<KeyCode>();
		private static HashSet<KeyCode> up = new HashSet<KeyCode>();
		private static List<Touch> touchList = new List<Touch>();

		public static Touch[] touches
		{
			get { return touchList.ToArray(); }
		}

		public static float GetAxis(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		/// <summary>
		/// A set axis keeps its value until set again; in Unity the mouse axes report each frame's
		/// movement and read zero when the mouse is still.
		/// </summary>
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed ? held.Add(key) : held.Remove(key))
			{
				(pressed ? down : up).Add(key);
			}
		}

		// Replaces the touch of the same finger; after a frame a touch is stationary, or gone once ended.
		public static void SetTouch(Touch touch)
		{
			touchList.RemoveAll(t => t.fingerId == touch.fingerId);
			touchList.Add(touch);
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			touchList = touchList.Select(t => new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary }).ToList();
		}

		internal static void Reset()
		{
			axes.Clear();
			held.Clear();
			down.Clear();
			up.Clear();
			touchList.Clear();
		}
	}

	public static class Application
	{
		/// <summary>
		/// The host sets this, whereas in Unity it is read-only and reflects the device.
		/// </summary>
		public static bool isMobilePlatform { get; set; }
	}

	public static class Screen
	{
		public static int width { get; private set; }

		public static int height { get; private set; }

		public static bool fullScreen { get; set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			Screen.fullScreen = fullscreen;
		}
	}

	// Kept in memory for the run; an unknown key reads as "".
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> strings = new Dictionary<string, string>();

		public static string GetString(string key)
		{
			string value;
			return strings.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			strings[key] = value;
		}
	}

	// Load returns what the host added under that path, or null.
	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			assets.TryGetValue(path, out asset);
			return asset;
		}

		public static void Add(string path, Object asset)
		{
			assets[path] = asset;
		}
	}
}
