// Stand-in for UnityEngine.Object: names, Destroy, Instantiate (a deep copy of the hierarchy) and
// FindObjectsOfType. A destroyed object compares equal to null, as scripts test it.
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
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Equals is reference equality here, so a destroyed object's Equals(null) is false, while
		/// Unity's Equals treats a destroyed object as null, as == does.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>At the end of the frame.</summary>
		public static void Destroy(Object obj) { Destroy(obj, 0); }

		/// <summary>t seconds of game time later.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Engine.time + t));
		}

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			return Copy(original, go.transform.position, go.transform.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Copy(original, position, rotation);
		}

		static Object Copy(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyObject(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			Engine.Refresh(copy);
			return map[original];
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, source.activeSelf);
			go.layer = source.layer;
			go.tag = source.tag;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			go.transform.localScale = source.transform.localScale;
			if (parent != null) go.transform.Attach(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = go.Add(c.GetType());
				if (c is Behaviour) ((Behaviour)n).enabledField = ((Behaviour)c).enabledField;
				map[c] = n;
			}
			for (int i = 0; i < source.transform.childCount; i++) CopyObject(source.transform.GetChild(i).gameObject, go.transform, map);
			return go;
		}

		/// <summary>Public fields: references into the copied hierarchy point to the copies, arrays and
		/// lists are new ones.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				// Only public fields are copied here, each value shared unless it is a Unity
				// Object in the hierarchy, an array or a generic list, while Unity's Instantiate
				// copies what it serializes: private fields marked SerializeField too,
				// serializable class values as copies, and no non-serializable public fields.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : o;
			if (value is Array)
			{
				var array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(CopyValue(array.GetValue(i), map), i);
				return array;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				var list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(CopyValue(item, map));
				return list;
			}
			return value;
		}

		/// <summary>Active objects only.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return (T[])FindObjectsOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.Find(type, false);
		}
	}

	/// <summary>The stand-in's own state: the live objects, the frame's queues and the levels.</summary>
	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		internal static double time;
		internal static int frame;
		internal static bool loading, inFrame;
		internal static int pendingLoad = -1;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static Object[] Find(Type type, bool includeInactive)
		{
			var found = new List<Object>();
			foreach (GameObject go in objects.ToList())
			{
				if (go.destroyed || !includeInactive && !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		/// <summary>Messages are found by name, public or private, as Unity finds them.</summary>
		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
			}
			return methods[key] = m;
		}

		/// <summary>Sends a message; an exception is logged and the frame goes on, as in Unity.</summary>
		internal static void Send(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Method(mb.GetType(), name, args.Length);
			if (m == null) return;
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		/// <summary>Brings every behaviour under go in line with its state: Awake once the object is
		/// active, OnEnable and OnDisable as it becomes enabled and active or stops being so.</summary>
		internal static void Refresh(GameObject go)
		{
			if (loading || go.destroyed) return;
			foreach (Component c in go.components.ToList()) if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
			foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
		}

		internal static void Refresh(MonoBehaviour mb)
		{
			if (loading || mb.destroyed) return;
			bool active = mb.gameObject.activeInHierarchy;
			if (active && !mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			bool live = active && mb.enabledField && !mb.destroyed;
			if (live && !mb.live)
			{
				mb.live = true;
				Send(mb, "OnEnable");
			}
			else if (!live && mb.live)
			{
				mb.live = false;
				Send(mb, "OnDisable");
			}
		}

		internal static void DestroyNow(Object obj)
		{
			// A Transform is skipped silently here, while Unity refuses to destroy a Transform and
			// logs an error.
			if (obj.destroyed || obj is Transform) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) DestroyNow(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				go.transform.destroyed = true;
				go.destroyed = true;
				return;
			}
			var mb = obj as MonoBehaviour;
			if (mb != null)
			{
				// No OnDestroy is sent here, while Unity sends OnDestroy to a destroyed behaviour
				// that has been awoken.
				if (mb.live)
				{
					mb.live = false;
					Send(mb, "OnDisable");
				}
				behaviours.Remove(mb);
				Invokes.Remove(mb);
			}
			var comp = obj as Component;
			if (comp != null) comp.gameObject.components.Remove(comp);
			obj.destroyed = true;
		}

		/// <summary>Destroys every object, with no messages, as a level unloads.</summary>
		internal static void Clear()
		{
			// Unity sends OnDisable and OnDestroy to the behaviours of a level as it unloads, and
			// this stub sends neither.
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			destroys.Clear();
			Invokes.Clear();
			pendingLoad = -1;
		}

		internal static void Load(int index)
		{
			Clear();
			Application.loadedLevel = index;
			Application.loadedLevelName = levels[index].Key;
			loading = true;
			try
			{
				levels[index].Value();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject go in objects.ToList())
			{
				foreach (Component c in go.components.ToList()) if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
			}
		}
	}
}
