// Stand-in for the Unity engine (UnityEngine), which cannot run here: game objects, components,
// transforms, the scripts' lifecycle, coroutines, messages and trigger/collision physics, run
// headless. Host is not Unity's own: it is what the host program (the example, the tests) builds
// scenes and runs frames with, and where what the stand-ins do is printed and kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => ((bool)a || (bool)b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Only GameObjects can be cloned in this stub: passing a component fails the cast and
		/// throws, where Unity clones the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) => Host.Clone((GameObject)original);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = Host.Clone((GameObject)original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}

		public static T[] FindObjectsOfType<T>() where T : Object => Host.Live<T>();

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) Host.doomed.Add(obj);
		}
	}

	public sealed class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;

		public GameObject(string name = "New Game Object", params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Host.objects.Add(this);
			foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
				AddComponent(type);
		}

		public GameObject gameObject => this;
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool live => !prefab && !destroyed && activeInHierarchy;

		/// <summary>
		/// Unity reads a '/' in the name as a path through the hierarchy; this stub only compares
		/// the whole name.
		/// </summary>
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.live && g.name == name);

		public bool CompareTag(string tag) => this.tag == tag;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			// Unity's serializer never leaves a public array or list null.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
			Attach(c);
			Host.Wake(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			if (includeInactive || activeInHierarchy) {
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			}
			return found.ToArray();
		}

		/// <summary>Calls the method, public or private, on every script of the object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!Host.Message(this, methodName, value == null ? new object[0] : new[] { value }))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SetActive(bool value)
		{
			GameObject[] tree = GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
			bool[] was = tree.Select(g => g.live).ToArray();
			activeSelf = value;
			for (int i = 0; i < tree.Length; i++) {
				if (tree[i].live == was[i]) continue;
				if (was[i]) Host.Disable(tree[i]);
				else foreach (Component c in tree[i].components.ToArray()) Host.Wake(c);
			}
			Host.StopDead();
		}
	}

	public class Component : Object
	{
		[field: NonSerialized] public GameObject gameObject { get; internal set; }
		[NonSerialized] internal bool awake, started;

		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public string name => gameObject.name;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
	}

	/// <summary>World position is the parent's world position plus the local one; parents' scale
	/// does not compose.</summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] readonly List<Transform> children = new List<Transform>();

		public Transform parent => parentTransform;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public Vector3 position {
			// Unlike Unity, world position ignores the parent's rotation as well: a child's offset
			// is added unrotated.
			get => parentTransform ? parentTransform.position + localPosition : localPosition;
			set => localPosition = parentTransform ? value - parentTransform.position : value;
		}

		public Quaternion rotation {
			get => parentTransform ? parentTransform.rotation * localRotation : localRotation;
			set => localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value;
		}

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = parent;
			parent?.children.Add(this);
			if (worldPositionStays) {
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public class MonoBehaviour : Component
	{
		/// <summary>Runs the routine at once up to its first yield.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Host.Run(this, routine);

		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Find(GetType(), methodName, 0).Invoke(this, null));
	}

	/// <summary>
	/// Unity adds the required component when a script is added; this stub's attribute does
	/// nothing.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double until;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal int frame;
		/// <summary>
		/// Here isDone turns true as soon as a later frame begins, whatever was being loaded, while
		/// Unity reports real progress.
		/// </summary>
		public bool isDone => Host.frame > frame;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>The box, centred on the object's world position.</summary>
		public Vector3 size = Vector3.one;
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		/// <summary>The sum of the forces added.</summary>
		public Vector3 force;
		/// <summary>
		/// AddForce only adds to the sum; this stub moves no body, unlike Unity's physics, which
		/// accelerates it.
		/// </summary>
		public void AddForce(Vector3 force) => this.force += force;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider a, Collider b) => ignored.Add((a, b));

		/// <summary>Sends the enter messages of the pairs whose boxes newly overlap.</summary>
		internal static void Step()
		{
			// Unlike Unity, messages are sent for any two colliders with no Rigidbody needed on
			// either, and no Stay or Exit messages are ever sent; boxes are compared axis-aligned,
			// ignoring rotation and scale.
			Collider[] colliders = Host.Live<Collider>().Where(c => c.enabled).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || ignored.Contains((a, b)) || ignored.Contains((b, a)) || !Overlap(a, b))
						continue;
					now.Add((a, b));
					if (contacts.Contains((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger) {
						Host.Message(a.gameObject, "OnTriggerEnter", b);
						Host.Message(b.gameObject, "OnTriggerEnter", a);
					} else {
						Host.Message(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
						Host.Message(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			}
			contacts = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}
	}

	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static double time, fixedTime, frameTime;
		internal static int frame;
		static bool loaded;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;
		/// <summary>Every line the stand-ins printed.</summary>
		public static readonly List<string> Log = new List<string>();

		public static void Print(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Empties the scene and the engine's state, for a new scene.</summary>
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			Log.Clear();
			time = fixedTime = frame = 0;
			loaded = quit = false;
			Physics.ignored.Clear();
			Physics.contacts.Clear();
			Input.down.Clear();
			Input.pending.Clear();
			Input.next = Input.current = new Touch[0];
			Shader.keywords.Clear();
			Shader.floats.Clear();
			Shader.colors.Clear();
			PlayerPrefs.values = null;
			Social.Active = null;
			EventSystems.EventSystem.current = new EventSystems.EventSystem();
			Application.targetFrameRate = -1;
		}

		/// <summary>Makes the object and its children a template that never runs itself.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
				t.gameObject.prefab = true;
			return go;
		}

		/// <summary>The key goes down in the next frame.</summary>
		public static void Press(KeyCode key) => Input.pending.Add(key);

		/// <summary>The touches of the next frame.</summary>
		public static void Touch(params Touch[] touches) => Input.next = touches;

		/// <summary>One frame: Start, FixedUpdate with physics, Update, coroutines, audio, end of frame.</summary>
		public static void Frame()
		{
			if (!loaded) {
				loaded = true;
				foreach (GameObject g in objects.ToArray())
					foreach (Component c in g.components.ToArray()) Wake(c);
			}
			frame++;
			// Each frame lasts exactly 1/targetFrameRate s, or 1/60 s when none is set, rather
			// than the real time Unity measures.
			frameTime = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
			time += frameTime;
			Input.current = Input.next;
			Input.next = new Touch[0];
			(Input.down, Input.pending) = (Input.pending, Input.down);
			Input.pending.Clear();
			Time.deltaTime = Time.fixedDeltaTime;
			while (fixedTime + Time.fixedDeltaTime <= time + 1e-9) {
				fixedTime += Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step();
			}
			Time.deltaTime = (float)frameTime;
			Each("Update");
			Resume(false);
			foreach (AudioSource source in Live<AudioSource>()) source.Feed(frameTime);
			Resume(true);
			foreach (Object obj in doomed.ToArray()) Kill(obj);
			doomed.Clear();
		}

		internal static T[] Live<T>() => objects.Where(g => g.live).SelectMany(g => g.components.OfType<T>()).ToArray();

		/// <summary>Calls Start on the scripts that have not started, then the method on all of them.</summary>
		static void Each(string method)
		{
			for (MonoBehaviour[] fresh; (fresh = Live<MonoBehaviour>().Where(c => !c.started).ToArray()).Length > 0;)
				foreach (MonoBehaviour c in fresh) {
					c.started = true;
					Call(c, "Start");
				}
			foreach (MonoBehaviour c in Live<MonoBehaviour>())
				if (c && c.gameObject.live) Call(c, method);
		}

		/// <summary>Awake once and OnEnable, when the object is in the loaded scene and active.</summary>
		internal static void Wake(Component c)
		{
			if (!loaded || !c.gameObject.live) return;
			if (!c.awake) {
				c.awake = true;
				Call(c, "Awake");
			}
			Call(c, "OnEnable");
			if (c is ParticleSystem ps && ps.playOnAwake) ps.Play();
		}

		internal static void Disable(GameObject go)
		{
			foreach (MonoBehaviour c in go.components.OfType<MonoBehaviour>().ToArray()) Call(c, "OnDisable");
		}

		/// <summary>Drops the routines that ended or whose object was destroyed or deactivated.</summary>
		internal static void StopDead() => routines.RemoveAll(r => !Running(r));

		/// <summary>
		/// Destroying here never calls OnDestroy, which Unity calls on each destroyed script, and a
		/// destroyed component gets no OnDisable either.
		/// </summary>
		static void Kill(Object obj)
		{
			if (!obj) return;
			if (obj is Component component) {
				component.gameObject.components.Remove(component);
				component.destroyed = true;
				return;
			}
			GameObject root = (GameObject)obj;
			foreach (GameObject go in root.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray()) {
				if (go.live) Disable(go);
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove(go);
			}
			root.transform.SetParent(null, false);
			StopDead();
		}

		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			if (!methods.TryGetValue((type, name, parameters), out MethodInfo m))
				methods[(type, name, parameters)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
			return m;
		}

		/// <summary>Calls the method if the script has it; an exception is logged, as Unity does.</summary>
		internal static bool Call(Component c, string name, params object[] args)
		{
			MethodInfo m = Find(c.GetType(), name, args.Length);
			if (m == null) return false;
			try {
				m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static bool Message(GameObject go, string name, params object[] args)
		{
			bool received = false;
			foreach (MonoBehaviour c in go.components.OfType<MonoBehaviour>().ToArray())
				received |= Call(c, name, args);
			return received;
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			Step(c);
			if (!c.done) routines.Add(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try {
				c.done = !c.routine.MoveNext();
			} catch (Exception e) {
				c.done = true;
				Debug.LogError(e);
			}
			c.wait = c.done ? null : c.routine.Current;
			if (c.wait is WaitForSeconds w) c.until = time + w.seconds;
		}

		static bool Running(Coroutine c) => !c.done && c.owner && c.owner.gameObject.live;

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray()) {
				if (!Running(c) || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
				bool ready = c.wait is WaitForSeconds ? time >= c.until - 1e-6
					: c.wait is Coroutine other ? other.done
					: c.wait is AsyncOperation op ? op.isDone
					: true;
				if (ready) Step(c);
			}
			StopDead();
		}

		/// <summary>Copies the hierarchy with its components' fields, pointing references into it at the copies.</summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Copy(original, null, map);
			root.name += "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component))
				for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsNotSerialized && !f.IsInitOnly) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
				foreach (Component c in t.gameObject.components.ToArray()) Wake(c);
			return root;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) {
				tag = source.tag, layer = source.layer, activeSelf = source.activeSelf
			};
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				go.Attach(copy);
				map[c] = copy;
			}
			go.transform.SetParent(parent, false);
			foreach (Transform child in source.transform)
				Copy(child.gameObject, go.transform, map);
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value) {
				case Object obj:
					return map.TryGetValue(obj, out Object copy) ? copy : obj;
				case Array array:
					Array arrayCopy = (Array)array.Clone();
					for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(Remap(array.GetValue(i), map), i);
					return arrayCopy;
				case IList list when value.GetType().IsGenericType:
					IList listCopy = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) listCopy.Add(Remap(item, map));
					return listCopy;
				default:
					return value;
			}
		}
	}
}
