// Stand-in for the Unity engine (namespace UnityEngine): the scripting API that the game's scripts
// call, and no more. Nothing is rendered or played: objects keep their state readable instead.
// The frame loop, messages, copies and physics are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal virtual Object Clone () => (Object)MemberwiseClone();

		/// <summary>
		/// Only a GameObject can be copied in this stub; any other Object throws an
		/// InvalidCastException, while Unity also instantiates components and assets.
		/// </summary>
		public static Object Instantiate (Object original) => Engine.Copy((GameObject)original);

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// The object leaves the scene at the end of the frame in which t seconds have passed.
		/// </summary>
		public static void Destroy (Object obj, float t = 0)
		{
			// A component passed here is ignored, unlike Unity, which removes that component.
			if (obj is GameObject go)
				Engine.destroys.Add((go, Time.time + t));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		internal readonly List<Component> components = new List<Component>();

		internal bool live = true;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public GameObject gameObject => this;

		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));

		public T AddComponent<T> () where T : Component, new() => (T)Add(new T());

		internal Component Add (Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent (string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		public Component GetComponent (Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T GetComponent<T> () where T : Component => (T)GetComponent(typeof(T));

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag (string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public Component GetComponent (string type) => gameObject.GetComponent(type);

		public Component GetComponent (Type type) => gameObject.GetComponent(type);

		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));

		public Animation animation => (Animation)GetComponent(typeof(Animation));

		public Camera camera => (Camera)GetComponent(typeof(Camera));

		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));

		public Collider collider => (Collider)GetComponent(typeof(Collider));

		/// <summary>
		/// The options are ignored: with RequireReceiver and no receiver this stub stays silent,
		/// while Unity logs an error.
		/// </summary>
		public void SendMessageUpwards (string methodName, object value, SendMessageOptions options)
		{
			for (Transform t = transform; t != null; t = t.parent)
				Engine.Send(t.gameObject, methodName, value);
		}

		public void SendMessageUpwards (string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;

		internal override Object Clone ()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.awake = copy.started = false;
			return copy;
		}

		public Coroutine StartCoroutine (IEnumerator routine) => Engine.Run(this, routine);

		/// <summary>
		/// GetMethod finds only public methods, so a private coroutine name gives null and throws
		/// here, while Unity also starts non-public ones.
		/// </summary>
		public Coroutine StartCoroutine (string methodName) => StartCoroutine((IEnumerator)GetType().GetMethod(methodName).Invoke(this, null));

		public void Invoke (string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;

		internal IEnumerator routine;

		internal bool done;

		internal int frame;

		internal float due;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		Transform parentTransform;

		Vector3 localPosition;

		Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent
		{
			get => parentTransform;
			set { Vector3 p = position; Quaternion r = rotation; parentTransform = value; position = p; rotation = r; }
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 up => rotation * Vector3.up;

		public void LookAt (Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

		public void Rotate (float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);

		public static Vector3 forward => new Vector3(0, 0, 1);

		public static Vector3 up => new Vector3(0, 1, 0);

		public static Vector3 right => new Vector3(1, 0, 0);

		public float magnitude => (float)Math.Sqrt(Dot(this, this));

		public Vector3 normalized => this * (1 / magnitude);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;

		public override string ToString () => FormattableString.Invariant($"({x:0.0}, {y:0.0}, {z:0.0})");
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 axis = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(axis, v) * 2;
			return v + t * q.w + Vector3.Cross(axis, t);
		}

		public static Quaternion Inverse (Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360;
			Vector3 v = axis.normalized * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		/// <summary>
		/// Turns about z, then x, then y, in degrees.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

		/// <summary>
		/// The rotation whose forward is the given direction, with y kept up.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			return Euler((float)(-Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white => new Color(1, 1, 1);

		public static Color cyan => new Color(0, 1, 1);

		public override string ToString () => FormattableString.Invariant($"({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})");
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public override string ToString () => FormattableString.Invariant($"({x}, {y}, {width}, {height})");
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) => Math.Min(Math.Max(value, min), max);

		public static float Clamp01 (float value) => Clamp(value, 0, 1);

		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01(t);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// The upper bound is left out.
		/// </summary>
		public static int Range (int min, int max) => random.Next(min, max);

		/// <summary>
		/// The upper bound can't come out here, since NextDouble is below 1; Unity's float Range
		/// includes it.
		/// </summary>
		public static float Range (float min, float max) => min + (max - min) * value;

		public static float value => (float)random.NextDouble();
	}

	public static class Time
	{
		public static float deltaTime;

		public static float time;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
	}

	public class Font : Object
	{
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public void SetColor (string propertyName, Color value)
		{
			if (propertyName == "_Color")
				color = value;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;

		public Shader replacementShader;

		public static Camera main => (Camera)GameObject.FindWithTag("MainCamera")?.GetComponent(typeof(Camera));

		/// <summary>
		/// The replacement tag is ignored; Unity uses it to choose which shaders to replace.
		/// </summary>
		public void SetReplacementShader (Shader shader, string replacementTag) => replacementShader = shader;

		public void ResetReplacementShader () => replacementShader = null;
	}

	public class Animator : Component
	{
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		public HashSet<string> triggers = new HashSet<string>();

		public Dictionary<string, float> floats = new Dictionary<string, float>();

		public string state;

		public static int StringToHash (string name)
		{
			int hash = name.Aggregate(17, (h, c) => h * 31 + c);
			names[hash] = name;
			return hash;
		}

		internal override Object Clone ()
		{
			Animator copy = (Animator)base.Clone();
			copy.triggers = new HashSet<string>(triggers);
			copy.floats = new Dictionary<string, float>(floats);
			return copy;
		}

		public void SetTrigger (int id) => triggers.Add(names[id]);

		public void ResetTrigger (string name) => triggers.Remove(name);

		public void SetFloat (string name, float value) => floats[name] = value;

		/// <summary>
		/// The state changes at once; the transition time and layer are ignored.
		/// </summary>
		public void CrossFade (string stateName, float transitionDuration, int layer) => state = stateName;
	}

	public class Animation : Component
	{
		public string clip;

		public void Play (string animation) => clip = animation;
	}

	/// <summary>
	/// No sound device: after Play the source counts as playing for half a second of game time.
	/// </summary>
	public class AudioSource : Component
	{
		float until = float.MinValue;

		public void Play () => until = Time.time + 0.5f;

		public bool isPlaying => Time.time < until;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	/// <summary>
	/// A sphere of the given radius around the transform's position.
	/// </summary>
	public class Collider : Component
	{
		public float radius = 1;

		public bool isTrigger;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;

		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>
		/// Finds the nearest collider that the ray meets within maxDistance; triggers are left out.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			float nearest = maxDistance;
			foreach (Collider c in Engine.Colliders().Where(c => !c.isTrigger)) {
				Vector3 toCentre = c.transform.position - origin;
				float along = Vector3.Dot(toCentre, d);
				float inside = c.radius * c.radius - (Vector3.Dot(toCentre, toCentre) - along * along);
				if (inside < 0)
					continue;
				float enter = along - (float)Math.Sqrt(inside);
				if (enter < 0)
					enter = along + (float)Math.Sqrt(inside);
				if (enter < 0 || enter >= nearest)
					continue;
				nearest = enter;
				hitInfo.point = origin + d * enter;
				hitInfo.normal = (hitInfo.point - c.transform.position).normalized;
				hitInfo.collider = c;
			}
			return hitInfo.collider != null;
		}
	}

	public enum KeyCode { C, Escape }

	/// <summary>
	/// The host fills down, up and scroll for one frame; keys go by name ("r", "escape"), mouse
	/// buttons as "mouse 0" and "mouse 1". Fire1 is mouse 0 and Fire2 is mouse 1.
	/// </summary>
	public static class Input
	{
		public static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

		public static float scroll;

		public static bool GetMouseButtonDown (int button) => down.Contains("mouse " + button);

		public static bool GetKeyDown (string name) => down.Contains(name);

		public static bool GetKeyDown (KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());

		public static bool GetKeyUp (string name) => up.Contains(name);

		/// <summary>
		/// Button names other than Fire1 and Fire2 give false here, unlike Unity, which throws for
		/// a button that is not set up.
		/// </summary>
		public static bool GetButtonDown (string buttonName) => GetMouseButtonDown(buttonName == "Fire1" ? 0 : buttonName == "Fire2" ? 1 : -1);

		/// <summary>
		/// Every other axis reads 0 here, including mouse movement.
		/// </summary>
		public static float GetAxis (string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0;
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel (string name) => Engine.next = name;

		public static void Quit () => Engine.quit = true;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;

		public static bool showCursor = true, lockCursor;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine(message);

		/// <summary>
		/// Editor-only in the engine: draws nothing.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color)
		{
		}
	}

	public static class Resources
	{
		public static Object Load (string path) => Engine.resources.TryGetValue(path, out Object asset) ? asset : null;
	}

	public enum ScaleMode { StretchToFill }

	public class GUISkin
	{
		public Font font;
	}

	public class GUILayoutOption
	{
	}

	/// <summary>
	/// Records each drawing in Engine.gui: a texture as "name rect a=alpha", a label as its text.
	/// </summary>
	public static class GUI
	{
		public static Color color = Color.white;

		public static int depth;

		public static GUISkin skin = new GUISkin();

		public static void DrawTexture (Rect position, Texture image) =>
			Engine.gui.Add(FormattableString.Invariant($"{image?.name} {position} a={color.a:0.00}"));

		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => DrawTexture(position, image);
	}

	public static class GUILayout
	{
		public static void Label (string text, params GUILayoutOption[] options) => Engine.gui.Add(text);
	}
}
