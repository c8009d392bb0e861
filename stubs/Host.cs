// Stand-in of the Unity engine: the host's part (frame step, time, input, application).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// Plays the scripts as the engine does, one fixed frame a step
	public static class Host
	{
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object obj, float time)> pending = new List<(Object, float)>();
		internal static HashSet<Object> kept = new HashSet<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Calls a script's message by name, if it has one
		internal static void Call(Component c, string message, params object[] args)
		{
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m != null)
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// The components of active objects
		internal static IEnumerable<Component> Active()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components);
		}

		static Behaviour[] Live()
		{
			return Active().OfType<Behaviour>().Where(b => b.enabled).ToArray();
		}

		// One frame: what is held ("Jump", "escape", "Vertical=1"), Start, FixedUpdate, Update, triggers, Destroy
		public static void Step(params string[] input)
		{
			Input.Hold(input);
			foreach(Behaviour b in Live().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach(Behaviour b in Live())
				Call(b, "FixedUpdate");
			foreach(Behaviour b in Live())
				Call(b, "Update");
			Triggers();
			foreach(var p in pending.Where(p => p.time <= Time.time).ToArray())
			{
				pending.Remove(p);
				Remove(p.obj);
			}
			Time.time += Time.deltaTime;
		}

		static void Triggers()
		{
			Collider[] all = Physics.Colliders().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < all.Length; i++)
				for(int j = i + 1; j < all.Length; j++)
					if((all[i].isTrigger || all[j].isTrigger) && all[i].Overlaps(all[j]))
						now.Add((all[i], all[j]));
			foreach(var (a, b) in now.Except(touching).ToArray())
			{
				Enter(a, b);
				Enter(b, a);
			}
			touching = now;
		}

		static void Enter(Collider c, Collider other)
		{
			foreach(Behaviour b in c.gameObject.components.OfType<Behaviour>().ToArray())
				Call(b, "OnTriggerEnter", other);
		}

		internal static void Disable(GameObject g)
		{
			foreach(Behaviour b in g.GetComponentsInChildren<Behaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy))
				Call(b, "OnDisable");
		}

		static void Remove(Object obj)
		{
			if(!obj)
				return;
			if(obj is GameObject g)
			{
				Disable(g);
				g.transform.parent = null;
				Erase(g);
				return;
			}
			Component c = (Component)obj;
			if(c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
				Call(c, "OnDisable");
			Call(c, "OnDestroy");
			c.gameObject.components.Remove(c);
			c.destroyed = true;
		}

		static void Erase(GameObject g)
		{
			foreach(Transform child in g.transform.children)
				Erase(child.gameObject);
			foreach(Component c in g.components)
			{
				Call(c, "OnDestroy");
				c.destroyed = true;
			}
			g.destroyed = true;
			objects.Remove(g);
		}

		// Loads an empty level: every root object but those kept by DontDestroyOnLoad goes
		public static void LoadLevel()
		{
			foreach(GameObject g in objects.Where(g => !g.transform.parent && !kept.Contains(g)).ToArray())
				Remove(g);
		}

		// Empties the scene and the host's state
		public static void Reset()
		{
			objects.Clear();
			pending.Clear();
			kept.Clear();
			touching.Clear();
			GL.vertices.Clear();
			GL.texCoords.Clear();
			// Nothing held this frame or the one before
			Input.Hold();
			Input.Hold();
			Time.time = 0;
			quit = false;
		}
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
	}

	public enum KeyCode { Escape }

	// Buttons, keys and axes by name, held this frame and the frame before
	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		internal static void Hold(params string[] input)
		{
			before = held;
			held = new HashSet<string>(input.Where(s => s != "" && !s.Contains('=')));
			axes = input.Where(s => s.Contains('=')).Select(s => s.Split('='))
				.ToDictionary(s => s[0], s => float.Parse(s[1], CultureInfo.InvariantCulture));
		}

		public static float GetAxis(string name)
		{
			return axes.TryGetValue(name, out float v) ? v : 0;
		}

		public static bool GetButton(string name)
		{
			return held.Contains(name);
		}

		public static bool GetButtonDown(string name)
		{
			return held.Contains(name) && !before.Contains(name);
		}

		public static bool GetButtonUp(string name)
		{
			return !held.Contains(name) && before.Contains(name);
		}

		public static bool GetKey(KeyCode key)
		{
			return GetButton(key.ToString().ToLowerInvariant());
		}

		public static bool GetKeyDown(string name)
		{
			return GetButtonDown(name);
		}
	}

	public static class Application
	{
		// Plays as the editor's play mode does
		public static bool isEditor = true;

		public static void Quit()
		{
			Host.quit = true;
		}

		// No renderer: writes a blank placeholder image
		public static void CaptureScreenshot(string path)
		{
			File.WriteAllBytes(path, System.Convert.FromBase64String(
				"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg=="));
		}
	}

	public static class Debug
	{
		// No renderer: nothing is drawn
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}
}
