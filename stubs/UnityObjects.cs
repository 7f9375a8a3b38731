// Stand-in for Unity's object model (UnityEngine is not here): objects, game objects, components,
// transforms and the life cycle of scripts, run frame by frame by Engine and driven by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		/// <summary>
		/// Keeps the root of obj's hierarchy; Unity keeps only root objects and warns when obj is
		/// not one.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { Engine.Root(obj).dontDestroy = true; }

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, position, rotation); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool dontDestroy;
		/// <summary>
		/// Any string is accepted, unlike Unity, whose tag setter throws for a tag that is not
		/// defined.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Engine.objects.Add(this);
			Attach(new Transform());
			foreach (Type type in components)
				AddComponent(type);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			// Only Awake is sent, and only to scripts not yet awoken; Unity also sends OnEnable on
			// activation and OnDisable on deactivation, which this stub never sends.
			if (activeInHierarchy) Engine.Awaken(this);
		}

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
				if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
			Component component = Attach((Component)Activator.CreateInstance(type));
			Serializer.FillEmptyFields(component);
			Engine.Added(component);
			if (activeInHierarchy) Engine.Awaken(this);
			return component;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (Component c in components.ToList())
				found |= Engine.Call(c, methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault(o => !o.destroyed && o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal double resumeAt;
		internal double resumeAtRealtime;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime
	{
		internal float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.routine == routine) c.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this) c.done = true;
		}

		public static void print(object message) { Debug.Log(message); }

	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 worldPosition;
		/// <summary>
		/// Setting it turns only this transform; in Unity a parent's rotation also turns and moves
		/// its children.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return worldPosition; }
			set
			{
				Vector3 shift = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children) child.position += shift;
			}
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	/// <summary>
	/// The engine loop: every live object, the scripts' message methods, coroutines, deferred
	/// destruction and scene loads.
	/// </summary>
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string levelToLoad;
		internal static bool quit;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static GameObject Root(Object obj)
		{
			Transform t = obj is GameObject g ? g.transform : ((Component)obj).transform;
			while (t.parent != null) t = t.parent;
			return t.gameObject;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		internal static bool Call(Component c, string name, object value = null)
		{
			MethodInfo m = c is MonoBehaviour ? Method(c.GetType(), name) : null;
			if (m == null || c.destroyed) return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static void Added(Component c) { components.Add(c); }

		internal static void Awaken(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.awoken)
				{
					mb.awoken = true;
					Call(mb, "Awake");
				}
			foreach (Transform child in go.transform.children.ToList())
				Awaken(child.gameObject);
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		/// <summary>
		/// Sends no OnDestroy, unlike Unity, which sends it to the scripts being destroyed.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				go.transform.parent = null;
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else if (obj != null) obj.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				c.done = true;
				Debug.LogException(e);
				return;
			}
			c.resumeAt = Time.time;
			// Any other yielded value, a nested Coroutine included, is treated like null here;
			// Unity waits for a yielded Coroutine to finish.
			if (c.routine.Current is WaitForSeconds wait) c.resumeAt = Time.timeAsDouble + wait.seconds;
			c.resumeAtRealtime = c.routine.Current is WaitForSecondsRealtime real ? Time.realtime + real.seconds : 0;
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
				if (Live(mb) && mb.started) Call(mb, message);
		}

		internal static void LoadLevelNow()
		{
			string name = levelToLoad;
			levelToLoad = null;
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
			components.RemoveAll(c => c.destroyed);
			Time.levelLoadTime = Time.timeAsDouble;
			if (scenes.TryGetValue(name, out Action build)) build();
			else Debug.LogError("Scene '" + name + "' couldn't be loaded");
		}

		/// <summary>
		/// One frame: a pending scene load, Start, FixedUpdate (unless time stands still), Update,
		/// the coroutines, OnGUI, then the destroyed objects go and the clock moves on.
		/// </summary>
		internal static void Frame()
		{
			if (levelToLoad != null) LoadLevelNow();
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
				if (Live(mb) && !mb.started)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			// Runs once per frame whenever time moves; Unity runs FixedUpdate once per whole fixed
			// timestep that has passed, so zero or several times in a frame.
			if (Time.timeScale > 0) Each("FixedUpdate");
			// No LateUpdate is sent by this stub, unlike Unity, which sends it after Update and
			// the coroutines.
			Each("Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				if (!c.done && Time.timeAsDouble >= c.resumeAt - 1e-9 && Time.realtime >= c.resumeAtRealtime - 1e-9) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			GUI.BeginFrame();
			// Sent once per frame here; Unity calls OnGUI once per GUI event, so at least for
			// layout and repaint.
			Each("OnGUI");
			foreach (AudioSource source in components.OfType<AudioSource>())
				source.Advance();
			foreach (Object obj in toDestroy.ToList()) DestroyNow(obj);
			toDestroy.Clear();
			components.RemoveAll(c => c.destroyed);
			Time.Advance();
		}

		internal static void Clear()
		{
			foreach (GameObject go in objects.ToList()) DestroyNow(go);
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			levelToLoad = null;
			quit = false;
		}
	}
}
