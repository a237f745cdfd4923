// Stand-in for the Unity engine's object model (Object, Component, MonoBehaviour, GameObject).
// It draws nothing: it keeps the objects, their components, their active state and their life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b) {
			bool aLive = a, bLive = b;
			if (!aLive || !bLive) return aLive == bLive;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object o) { if (o) EngineLoop.destroyQueue.Add(o); }

		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			// Marks the root of the object's hierarchy, whereas Unity applies DontDestroyOnLoad
			// only to root objects and only warns for a child.
			if (go) go.transform.Root().gameObject.keepOnLoad = true;
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineLoop.objects.ToArray())
				if (go && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) found.Add(c);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		public static T Instantiate<T>(T original) where T : Object {
			Transform t = (original as GameObject ?? ((Component)(Object)original).gameObject).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject go = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = GameObject.Clone(go, position, rotation);
			if (original is GameObject) return (T)(Object)copy;
			return (T)(Object)copy.components[go.components.IndexOf((Component)(Object)original)];
		}

		// Engine-made copies of assets (materials, meshes) and components.
		internal virtual Object CloneObject() { return (Object)MemberwiseClone(); }
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }

		internal virtual void OnCloned(Dictionary<Object, Object> map) { }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(this, routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(Coroutine routine) {
			if (routine != null) { routine.done = true; coroutines.Remove(routine); }
		}

		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		// Message methods of any access level, declared here or in a base class.
		internal static MethodInfo[] FindMethods(Type type, string methodName) {
			string key = type.FullName + ":" + methodName;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition() || SameSignature(x, m)))
						list.Add(m);
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		static bool SameSignature(MethodInfo a, MethodInfo b) {
			ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
			if (pa.Length != pb.Length) return false;
			for (int i = 0; i < pa.Length; i++) if (pa[i].ParameterType != pb[i].ParameterType) return false;
			return true;
		}

		internal void Call(string methodName) {
			foreach (MethodInfo m in FindMethods(GetType(), methodName))
				if (m.GetParameters().Length == 0) {
					object r = m.Invoke(this, null);
					// Any message returning IEnumerator is started as a coroutine here, including
					// Awake, OnEnable and OnDisable, while Unity lets Start run as a coroutine but
					// not those three.
					if (r is IEnumerator) StartCoroutine((IEnumerator)r);
					return;
				}
		}

		internal bool Receive(string methodName, object value, bool hasValue) {
			MethodInfo[] methods = FindMethods(GetType(), methodName);
			foreach (MethodInfo m in methods) {
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && hasValue && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))) {
					Invoke(m, new object[] { value });
					return true;
				}
			}
			foreach (MethodInfo m in methods)
				if (m.GetParameters().Length == 0) { Invoke(m, null); return true; }
			return false;
		}

		void Invoke(MethodInfo m, object[] args) {
			try { m.Invoke(this, args); } catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keepOnLoad;
		Transform ownTransform;

		public int layer { get; set; }
		public Transform transform { get { return ownTransform; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			EngineLoop.objects.Add(this);
		}

		public void SetActive(bool value) {
			if (active == value) return;
			bool wasActive = activeInHierarchy;
			active = value;
			if (wasActive != activeInHierarchy) ActivationChanged(activeInHierarchy);
		}

		internal void ActivationChanged(bool nowActive) {
			// Nothing here stops the behaviours' coroutines when the object becomes inactive,
			// whereas Unity stops every coroutine of a behaviour whose GameObject is deactivated.
			foreach (Component c in components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (!mb || mb.destroyed) continue;
				if (nowActive) Wake(mb);
				else mb.Call("OnDisable");
			}
			foreach (Transform child in ownTransform.children.ToArray())
				if (child.gameObject.active) child.gameObject.ActivationChanged(nowActive);
		}

		static void Wake(MonoBehaviour mb) {
			if (!mb.awoken) { mb.awoken = true; mb.Call("Awake"); }
			if (mb.gameObject.activeInHierarchy && !mb.destroyed) mb.Call("OnEnable");
		}

		public T AddComponent<T>() where T : Component {
			T c = (T)Activator.CreateInstance(typeof(T), true);
			if (c is MonoBehaviour) Serializer.FillDefaults(c);
			Attach(c);
			return c;
		}

		void Attach(Component c) {
			c.owner = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb && activeInHierarchy) Wake(mb);
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T && c) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && c) list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy) return default(T);
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in ownTransform.children) {
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() {
			List<T> list = new List<T>();
			CollectInChildren(list);
			return list.ToArray();
		}

		void CollectInChildren<T>(List<T> list) {
			if (!activeInHierarchy) return;
			list.AddRange(GetComponents<T>());
			foreach (Transform child in ownTransform.children) child.gameObject.CollectInChildren(list);
		}

		public void SendMessage(string methodName) { Send(methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true, options); }

		void Send(string methodName, object value, bool hasValue, SendMessageOptions options) {
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb && mb.Receive(methodName, value, hasValue)) received = true;
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map) {
				Component c = pair.Value as Component;
				if (c is MonoBehaviour) Serializer.CopyFields(pair.Key, c, map);
				else if (c) c.OnCloned(map);
			}
			if (copy.activeInHierarchy) copy.ActivationChanged(true);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(source.name);
			go.layer = source.layer;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform;
			t.parentTransform = parent;
			if (parent) parent.children.Add(t);
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform || !c) continue;
				Component cc = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType(), true) : (Component)c.CloneObject();
				cc.owner = go;
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, t, map);
			return go;
		}
	}

	// Copies the serialized (public, not [NonSerialized]) fields of a component, pointing references inside the copied tree at the copies.
	static class Serializer {
		internal static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		// As the inspector leaves them: empty arrays and strings, new instances of serializable classes.
		internal static void FillDefaults(Object o) {
			for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly || f.GetValue(o) != null) continue;
					Type ft = f.FieldType;
					if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft == typeof(string)) f.SetValue(o, string.Empty);
					else if (ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(o, Activator.CreateInstance(ft));
				}
		}

		internal static object Remap(object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object c; return map.TryGetValue(o, out c) ? c : o; }
			Array a = value as Array;
			if (a != null) {
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// Any other reference, such as an instance of a [Serializable] class or a dictionary,
			// ends up shared between the original and the clone, whereas Unity's Instantiate gives
			// the clone its own copy of serialized class instances.
			return value;
		}
	}
}
