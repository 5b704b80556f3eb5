// Stand-in for UnityEngine.GameObject, Component, Behaviour and MonoBehaviour: components, activity
// and the Unity 4 shortcuts (renderer, audio, collider, collider2D, rigidbody2D, particleSystem).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool active)
		{
			this.name = name;
			this.active = active;
			Add(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		internal Component Add(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string typeName)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.FirstOrDefault(t => t.Name == typeName && typeof(Component).IsAssignableFrom(t));
			return type == null ? null : AddComponent(type);
		}

		public Component AddComponent(Type type)
		{
			Component c = Add(type);
			if (c is MonoBehaviour) Engine.Refresh((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		/// <summary>Active objects only: this one first, then depth first.</summary>
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Collider collider { get { return gameObject.collider; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (this is MonoBehaviour) Engine.Refresh((MonoBehaviour)this);
			}
		}
	}

	public class Coroutine
	{
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object waitingFor;
		internal int steppedFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Invokes.Add(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Invokes.Cancel(this, null); }
		public void CancelInvoke(string methodName) { Invokes.Cancel(this, methodName); }

		/// <summary>Runs to its first yield at once; yield return null waits a frame, a WWW until it is
		/// done.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// This stub starts the routine whatever the state of its object, while Unity refuses
			// to start a coroutine on an inactive object and logs an error instead.
			var co = new Coroutine { owner = this };
			co.stack.Push(routine);
			Invokes.coroutines.Add(co);
			Invokes.Step(co);
			return co;
		}
	}

	/// <summary>The stand-in's Invoke and coroutine queues.</summary>
	internal static class Invokes
	{
		class Entry
		{
			public MonoBehaviour owner;
			public string name;
			public double due;
			public float repeat;
		}

		static List<Entry> entries = new List<Entry>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();

		internal static void Add(MonoBehaviour owner, string name, float time, float repeat)
		{
			entries.Add(new Entry { owner = owner, name = name, due = Engine.time + time, repeat = repeat });
		}

		internal static void Cancel(MonoBehaviour owner, string name)
		{
			entries.RemoveAll(e => e.owner == (object)owner && (name == null || e.name == name));
		}

		/// <summary>A destroyed behaviour's invokes and coroutines end with it.</summary>
		internal static void Remove(MonoBehaviour owner)
		{
			Cancel(owner, null);
			coroutines.RemoveAll(c => c.owner == (object)owner);
		}

		internal static void Clear()
		{
			entries.Clear();
			coroutines.Clear();
		}

		/// <summary>Due invokes in order of time, then the coroutines that may go on.</summary>
		internal static void Run()
		{
			while (true)
			{
				Entry e = entries.Where(x => x.due <= Engine.time + 1e-6).OrderBy(x => x.due).FirstOrDefault();
				if (e == null) break;
				if (e.repeat > 0) e.due += e.repeat;
				else entries.Remove(e);
				var m = Engine.Method(e.owner.GetType(), e.name, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
				else Engine.Send(e.owner, e.name);
			}
			// Coroutines go on here while their object is inactive, while Unity stops a
			// behaviour's coroutines when its object is deactivated.
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.steppedFrame == Engine.frame || !coroutines.Contains(co)) continue;
				var www = co.waitingFor as WWW;
				if (www != null && !www.isDone) continue;
				Step(co);
			}
		}

		internal static void Step(Coroutine co)
		{
			co.steppedFrame = Engine.frame;
			co.waitingFor = null;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e);
					more = false;
					co.stack.Clear();
				}
				if (!more)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator)
				{
					co.stack.Push((IEnumerator)top.Current);
					continue;
				}
				// Any yielded value except a WWW that is still loading resumes on the next frame
				// in this stub, so a WaitForSeconds waits one frame, unlike Unity, which waits the
				// given seconds.
				co.waitingFor = top.Current;
				return;
			}
			coroutines.Remove(co);
		}
	}
}
