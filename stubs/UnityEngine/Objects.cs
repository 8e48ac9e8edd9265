// Stand-in for the game engine, not a rebuild: objects, components, messages and the script lifecycle,
// with only the members that the scripts and the other stand-ins call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject.objectName : objectName; }
			set { if (this is Component c) c.gameObject.objectName = value; else objectName = value; }
		}

		internal virtual bool alive => !destroyed;

		public static implicit operator bool(Object o) => o is not null && o.alive;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object o) => EngineHost.toDestroy.Add(o);

		public static Object FindObjectOfType(Type type) =>
			EngineHost.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

		public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			EngineHost.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy => activeSelf && alive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (activeInHierarchy)
				Awaken();
			else
				EngineHost.StopCoroutines(c => !c.owner || !c.owner.gameObject.activeInHierarchy);
		}

		void Awaken()
		{
			foreach (var c in components.ToArray())
				(c as MonoBehaviour)?.Awaken();
			foreach (var child in transform.children.ToArray())
				if (child.gameObject.activeSelf)
					child.gameObject.Awaken();
		}

		/// <summary>
		/// A name containing slashes is compared as a whole here; Unity's GameObject.Find treats it
		/// as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(string type) =>
			AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(type)).First(t => t != null));

		Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour script && activeInHierarchy)
				script.Awaken();
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

		IEnumerable<GameObject> Tree(bool includeInactive) =>
			includeInactive || activeInHierarchy
				? new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree(includeInactive)))
				: Enumerable.Empty<GameObject>();

		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (var script in components.OfType<MonoBehaviour>().ToArray())
				received |= script.Call(methodName, value, out _);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public bool enabled = true;

		internal override bool alive => !destroyed && gameObject.alive;

		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Collider2D collider2D => gameObject.collider2D;
		public Camera camera => gameObject.camera;
		public AudioSource audio => gameObject.audio;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			gameObject.SendMessage(methodName, value, options);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			// Reparenting keeps localPosition, so the world position moves with the new parent;
			// Unity's parent setter keeps the world position instead.
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public Vector3 position
		{
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
	}

	public class MonoBehaviour : Component
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

		public void StopAllCoroutines() => EngineHost.StopCoroutines(c => c.owner == this);

		public static void print(object message) => Debug.Log(message);

		/// <summary>
		/// Only Awake is called when an object becomes active, and OnEnable and OnDisable are never
		/// called; Unity calls them on activation and deactivation.
		/// </summary>
		internal void Awaken()
		{
			if (awoken)
				return;
			awoken = true;
			Call("Awake", null, out _);
		}

		// Calls the method of that name, public or not, with the value when it takes one parameter.
		internal bool Call(string methodName, object value, out object result)
		{
			result = null;
			if (!methods.TryGetValue((GetType(), methodName), out var found))
			{
				var list = new List<MethodInfo>();
				for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == methodName && m.GetParameters().Length <= 1));
				methods[(GetType(), methodName)] = found = list.ToArray();
			}
			var method = found.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1)) ?? found.FirstOrDefault();
			if (method == null)
				return false;
			var parameters = method.GetParameters();
			object argument = value;
			if (parameters.Length == 1 && argument == null && parameters[0].ParameterType.IsValueType)
				argument = Activator.CreateInstance(parameters[0].ParameterType);
			try
			{
				result = method.Invoke(this, parameters.Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				// An exception in a script call propagates out of Step here; Unity logs it and
				// goes on with the frame.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object waitFor;
		internal int frame;
		internal double until;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collision
	{
		public GameObject gameObject { get; }
		public Collision(GameObject other) { gameObject = other; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
