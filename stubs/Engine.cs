// Stand-in for the Unity engine's player loop: the host program registers scene builders and
// Resources assets, fills Input and runs frames; the scripts' messages, coroutines, Invokes,
// Destroys, trigger overlaps, copies of objects and scene loads happen here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// The live objects of the scene, in the order they were made.
		/// </summary>
		public static readonly List<GameObject> objects = new List<GameObject>();

		/// <summary>
		/// What OnGUI drew in the last frame.
		/// </summary>
		public static readonly List<string> gui = new List<string>();

		public static bool quit;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

		internal static readonly List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();

		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static string next;

		static int frame;

		public static void Scene (string name, Action build) => scenes[name] = build;

		public static void Resource (string path, Object asset) => resources[path] = asset;

		/// <summary>
		/// An object the host keeps aside, as a prefab: not in the scene, only its copies are.
		/// </summary>
		public static GameObject Prefab (string name)
		{
			GameObject prefab = new GameObject(name) { live = false };
			objects.Remove(prefab);
			return prefab;
		}

		/// <summary>
		/// Starts a run afresh at time 0 with the named scene.
		/// </summary>
		public static void Start (string scene)
		{
			Time.time = 0;
			quit = false;
			Load(scene);
		}

		static void Load (string scene)
		{
			objects.ForEach(o => o.live = false);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			touching.Clear();
			gui.Clear();
			next = null;
			Application.loadedLevelName = scene;
			scenes[scene]();
		}

		static List<MonoBehaviour> Behaviours (bool started) =>
			objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.started == started).ToList();

		public static void Frame (float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;

			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours(false)).Count > 0) {
				foreach (MonoBehaviour b in fresh.Where(b => !b.awake)) {
					b.awake = true;
					Send(b, "Awake", null);
				}
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					Send(b, "Start", null);
				}
			}

			foreach (MonoBehaviour b in Behaviours(true))
				Send(b, "Update", null);

			foreach (Coroutine c in coroutines.ToList()) {
				if (!c.owner.gameObject.live)
					coroutines.Remove(c);
				else if (c.frame < frame && Due(c))
					Step(c);
			}
			foreach (var due in invokes.Where(i => i.due <= Time.time).ToList()) {
				invokes.Remove(due);
				if (due.target.gameObject.live)
					Send(due.target, due.method, null);
			}

			Triggers();

			gui.Clear();
			foreach (MonoBehaviour b in Behaviours(true)) {
				GUI.color = Color.white;
				Send(b, "OnGUI", null);
			}

			foreach (var due in destroys.Where(d => d.due <= Time.time).ToList()) {
				destroys.Remove(due);
				due.obj.live = false;
				objects.Remove(due.obj);
			}
			if (next != null)
				Load(next);
			Input.down.Clear();
			Input.up.Clear();
			Input.scroll = 0;
		}

		internal static Coroutine Run (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static bool Due (Coroutine c)
		{
			object wait = c.routine.Current;
			return wait is WaitForSeconds ? Time.time >= c.due : !(wait is Coroutine inner) || inner.done;
		}

		static void Step (Coroutine c)
		{
			c.frame = frame;
			try {
				c.done = !c.routine.MoveNext();
			} catch (Exception e) {
				Report(e);
				c.done = true;
			}
			if (c.done)
				coroutines.Remove(c);
			else if (c.routine.Current is WaitForSeconds wait)
				c.due = Time.time + wait.seconds;
		}

		/// <summary>
		/// OnTriggerEnter and OnTriggerExit go to both objects when a pair with a trigger in it
		/// starts or stops overlapping.
		/// </summary>
		static void Triggers ()
		{
			List<Collider> colliders = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
						&& Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
						now.Add((a, b));
				}
			foreach (var (a, b) in now.Except(touching)) {
				Send(a.gameObject, "OnTriggerEnter", b);
				Send(b.gameObject, "OnTriggerEnter", a);
			}
			foreach (var (a, b) in touching.Except(now).Where(p => p.Item1.gameObject.live && p.Item2.gameObject.live)) {
				Send(a.gameObject, "OnTriggerExit", b);
				Send(b.gameObject, "OnTriggerExit", a);
			}
			touching = now;
		}

		internal static List<Collider> Colliders () => objects.SelectMany(o => o.components).OfType<Collider>().ToList();

		internal static void Send (GameObject target, string method, object value)
		{
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
				Send(b, method, value);
		}

		/// <summary>
		/// Calls the named method with one parameter, converting the value to its type, or with
		/// none; a method that returns an IEnumerator runs as a coroutine. What a script throws is
		/// printed, and the caller goes on.
		/// </summary>
		static void Send (MonoBehaviour target, string method, object value)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo m))
				methods[(type, method)] = m = type.GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
			if (m == null)
				return;
			try {
				ParameterInfo[] parameters = m.GetParameters();
				object result = m.Invoke(target, parameters.Length == 0 ? null : new[] { As(value, parameters[0].ParameterType) });
				if (result is IEnumerator routine)
					Run(target, routine);
			} catch (Exception e) {
				Report(e);
			}
		}

		internal static object As (object value, Type type) => value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);

		/// <summary>
		/// Prints an exception as the engine's console does: its type and message, then where.
		/// </summary>
		static void Report (Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n  " + e.StackTrace?.Split('\n')[0].Trim());
		}

		/// <summary>
		/// Copies the object and its components with their field values; fields that point to the
		/// original or its components point to the copy instead.
		/// </summary>
		internal static GameObject Copy (GameObject original)
		{
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.components.Clear();
			Dictionary<Object, Object> map = new Dictionary<Object, Object> { [original] = copy };
			foreach (Component c in original.components)
				map[c] = copy.Add((Component)c.Clone());
			foreach (Component c in copy.components)
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped))
							f.SetValue(c, mapped);
			return copy;
		}
	}
}
