// Stand-in for Unity's engine: the frame loop, scene loading from the host's scene table, and the placeholders that
// stand where scene files would put objects and art. Not Unity; the host (examples/Host) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;

			public string method;

			public float at;

			public float repeat;
		}

		internal static List<GameObject> objects = new List<GameObject>();

		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

		internal static List<Invocation> invokes = new List<Invocation>();

		internal static List<Coroutine> coroutines = new List<Coroutine>();

		static List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();

		static Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		static List<Component> sceneComponents = new List<Component>();

		static string pendingScene;

		/// <summary>The host's scene table: scene name -> the component types that scene holds.</summary>
		public static Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]>();

		/// <summary>The host's scene data for arrays whose length a scene file sets: "Type.field" -> length (else at least 64).</summary>
		public static Dictionary<string, int> arrayLengths = new Dictionary<string, int>();

		/// <summary>The host's part of building a scene: what its scene files hold beyond the placeholders, set before its scripts wake.</summary>
		public static Action sceneBuilt;

		/// <summary>Where Debug.Log lines and logged exceptions go.</summary>
		public static Action<string> log = Console.WriteLine;

		public static int exceptionCount;

		public static bool quitRequested;

		public static string activeScene = "";

		/// <summary>Ends every object, tween, invoke and coroutine, and sets the clock back, for a new run.</summary>
		public static void reset()
		{
			foreach (GameObject go in objects.ToArray()) destroyNow(go);
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			sceneComponents.Clear();
			pendingScene = null;
			activeScene = "";
			exceptionCount = 0;
			quitRequested = false;
			Time.reset();
			Input.reset();
		}

		public static void run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.fixedStep);
			for (int i = 0; i < frames && !quitRequested; i++) runFrame();
		}

		public static void runFrame()
		{
			Time.advance();
			Input.beginFrame();
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (live(b) && !b.started)
				{
					b.started = true;
					call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (live(b)) call(b, "Update");
			}
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.at > Time.time + 1E-05f || !invokes.Contains(i)) continue;
				if (i.repeat < 0f) invokes.Remove(i);
				else i.at += Math.Max(i.repeat, Time.fixedStep);
				if (i.owner && i.owner.gameObject.activeInHierarchy) call(i.owner, i.method);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && !(c.owner && c.owner.gameObject.activeInHierarchy)) c.done = true;
				if (!c.done && ready(c)) step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (live(b)) call(b, "LateUpdate");
			}
			AudioSource.advance(Time.deltaTime);
			foreach (KeyValuePair<Object, float> d in pendingDestroy.ToArray())
			{
				if (d.Value <= Time.time + 1E-05f)
				{
					pendingDestroy.Remove(d);
					destroyNow(d.Key);
				}
			}
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				buildScene(scene);
			}
		}

		static bool live(MonoBehaviour b) { return b && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void logException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			exceptionCount++;
			log(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
		}

		static MethodInfo method(Type t, string name)
		{
			if (!methodCache.TryGetValue(t, out Dictionary<string, MethodInfo> found)) methodCache[t] = found = new Dictionary<string, MethodInfo>();
			if (found.TryGetValue(name, out MethodInfo m)) return m;
			for (Type at = t; at != null && at != typeof(MonoBehaviour); at = at.BaseType)
			{
				m = at.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) break;
			}
			return found[name] = m;
		}

		internal static void call(MonoBehaviour b, string name)
		{
			MethodInfo m = method(b.GetType(), name);
			if (m == null) return;
			try
			{
				if (m.Invoke(b, null) is IEnumerator e) startCoroutine(b, e);
			}
			catch (Exception e)
			{
				logException(e);
			}
		}

		internal static void invoke(MonoBehaviour b, string name, float time, float repeat)
		{
			if (method(b.GetType(), name) == null)
			{
				Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add(new Invocation { owner = b, method = name, at = Time.time + Math.Max(time, 0f), repeat = repeat });
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			step(c);
			return c;
		}

		static bool ready(Coroutine c)
		{
			object w = c.waiting;
			if (w is Coroutine other) return other.done;
			if (w is WaitForSeconds) return Time.time + 1E-05f >= c.resumeAt;
			if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
			if (w is AsyncOperation op) return op.isDone;
			// In this stub, null, a WaitForEndOfFrame or any other yielded value lets the routine
			// go on at the next frame's coroutine pass. In Unity a WaitForEndOfFrame resumes at
			// the end of the frame it was yielded in.
			return true;
		}

		static void step(Coroutine c)
		{
			c.waiting = null;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					logException(e);
					c.done = true;
					return;
				}
				if (!more)
				{
					c.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction))
				{
					c.stack.Push(nested);
					continue;
				}
				c.waiting = y;
				if (y is WaitForSeconds ws) c.resumeAt = Time.time + ws.seconds;
				return;
			}
			c.done = true;
		}

		internal static Component addComponent(GameObject go, Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.go = go;
			go.components.Add(c);
			// Unity's AddComponent leaves a new component's reference fields at their defaults.
			// Here a component added to a placeholder object has them filled with placeholders
			// first, before its Awake.
			if (go.placeholder && isProjectType(t)) fill(c);
			if (c is MonoBehaviour b)
			{
				behaviours.Add(b);
				if (go.activeInHierarchy) awake(b);
			}
			return c;
		}

		static void awake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				call(b, "Awake");
			}
			if (b && b.enabled && b.gameObject.activeInHierarchy && !b.onenabled)
			{
				b.onenabled = true;
				call(b, "OnEnable");
			}
		}

		static void disable(MonoBehaviour b)
		{
			if (!b.onenabled) return;
			b.onenabled = false;
			call(b, "OnDisable");
		}

		internal static void enabledChanged(MonoBehaviour b)
		{
			if (!b.awoken || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) awake(b);
			else disable(b);
		}

		internal static void activeChanged(GameObject go, bool wasActive)
		{
			if (wasActive == go.activeInHierarchy) return;
			foreach (MonoBehaviour b in behavioursUnder(go))
			{
				if (go.activeInHierarchy) awake(b);
				else disable(b);
			}
		}

		static List<MonoBehaviour> behavioursUnder(GameObject go)
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour b && !b.destroyed) found.Add(b);
			}
			foreach (Transform child in go.transform.children.ToArray()) found.AddRange(behavioursUnder(child.gameObject));
			return found;
		}

		internal static void destroy(Object o, float t)
		{
			if (!ReferenceEquals(o, null)) pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		static void destroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) destroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) destroyNow(c);
				go.transform.SetParent(null, false);
				objects.Remove(go);
			}
			else if (o is MonoBehaviour b)
			{
				disable(b);
				if (b.awoken) call(b, "OnDestroy");
				behaviours.Remove(b);
				b.go.components.Remove(b);
			}
			else if (o is Component c && !(c is Transform))
			{
				c.go.components.Remove(c);
			}
			o.destroyed = true;
		}

		internal static void loadScene(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			pendingScene = name;
		}

		/// <summary>Ends the current scene now and builds the named one, as loading it from the editor would.</summary>
		public static void buildScene(string name)
		{
			if (!scenes.TryGetValue(name, out Type[] types)) throw new ArgumentException("no scene " + name);
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.keep && go.transform.parent == null) destroyNow(go);
			}
			invokes.RemoveAll(i => !i.owner);
			activeScene = name;
			sceneComponents.Clear();
			foreach (Type t in types) placeIntoScene(t);
			Component[] placed = sceneComponents.ToArray();
			foreach (Component c in placed) fill(c);
			sceneBuilt?.Invoke();
			foreach (Component c in placed)
			{
				if (c is MonoBehaviour b) awake(b);
			}
			log("[scene] " + name);
		}

		static Component placeIntoScene(Type t)
		{
			GameObject obj = placeholderObject(t.Name);
			Component c = (Component)Activator.CreateInstance(t, true);
			c.go = obj;
			obj.components.Add(c);
			sceneComponents.Add(c);
			if (c is MonoBehaviour b) behaviours.Add(b);
			return c;
		}

		/// <summary>Puts a component into the current scene, on its own placeholder object, as if the scene held it.</summary>
		public static Component addToScene(Type t)
		{
			Component c = placeIntoScene(t);
			fill(c);
			if (c is MonoBehaviour b) awake(b);
			return c;
		}

		/// <summary>The scene's instance of a component type, as a scene reference would find it.</summary>
		public static Component sceneComponent(Type t)
		{
			return sceneComponents.Find(c => c && t.IsInstanceOfType(c));
		}

		internal static bool isProjectType(Type t) { return t.Assembly != typeof(GameObject).Assembly; }

		static bool serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
			return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
		}

		/// <summary>
		/// Unity fills serialized fields from the scene file and leaves an unassigned reference
		/// empty. Here each empty Object field gets a placeholder: a new GameObject pair, a
		/// component on one, the scene's instance of a project component (null if the scene has
		/// none) or a new asset. Each Object array is rebuilt to its arrayLengths entry, or else to
		/// at least 64 slots, and its empty slots are filled the same way.
		/// </summary>
		static void fill(Component c)
		{
			for (Type t = c.GetType(); t != null && isProjectType(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!serialized(f)) continue;
					Type ft = f.FieldType;
					object value = f.GetValue(c);
					if (ft == typeof(string))
					{
						if (value == null) f.SetValue(c, "");
					}
					else if (ft.IsArray)
					{
						Type et = ft.GetElementType();
						Array old = (Array)value;
						if (typeof(Object).IsAssignableFrom(et))
						{
							if (!arrayLengths.TryGetValue(t.Name + "." + f.Name, out int length)) length = Math.Max(old == null ? 0 : old.Length, 64);
							Array arr = Array.CreateInstance(et, length);
							for (int i = 0; i < arr.Length; i++)
							{
								Object existing = old != null && i < old.Length ? (Object)old.GetValue(i) : null;
								arr.SetValue(existing ? existing : isProjectType(et) ? addComponent(placeholderObject(f.Name + i), et) : placeholder(et, f.Name + i), i);
							}
							f.SetValue(c, arr);
						}
						else if (arrayLengths.TryGetValue(t.Name + "." + f.Name, out int length))
						{
							Array arr = Array.CreateInstance(et, length);
							if (old != null) Array.Copy(old, arr, Math.Min(old.Length, length));
							f.SetValue(c, arr);
						}
						else if (old == null)
						{
							f.SetValue(c, Array.CreateInstance(et, 0));
						}
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					{
						if (value == null) f.SetValue(c, Activator.CreateInstance(ft));
					}
					else if (typeof(Object).IsAssignableFrom(ft) && !(value is Object o && o))
					{
						f.SetValue(c, placeholder(ft, f.Name));
					}
				}
			}
		}

		static GameObject placeholderObject(string name)
		{
			GameObject holder = new GameObject(name + " (parent)") { placeholder = true };
			GameObject obj = new GameObject(name) { placeholder = true };
			obj.transform.SetParent(holder.transform, false);
			return obj;
		}

		static Object placeholder(Type t, string name)
		{
			if (t == typeof(GameObject)) return placeholderObject(name);
			if (typeof(Component).IsAssignableFrom(t))
			{
				if (isProjectType(t)) return sceneComponent(t);
				return placeholderObject(name).GetComponent(t);
			}
			if (t.IsAbstract || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
			Object asset = (Object)Activator.CreateInstance(t, true);
			asset.name = name;
			return asset;
		}

		internal static Object instantiate(Object original, Transform parent, bool worldPositionStays, Dictionary<Object, Object> copies)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			bool top = copies == null;
			if (top) copies = new Dictionary<Object, Object>();
			GameObject copy = new GameObject(source.name + (top ? "(Clone)" : "")) { placeholder = source.placeholder, cloned = true, tag = source.tag };
			copy.SetActive(source.activeSelf);
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			Transform t = copy.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				// MemberwiseClone leaves the copy sharing the original's arrays, lists and other
				// reference fields, except Unity objects, which are remapped below. Unity's
				// Instantiate gives the copy its own copies of serialized arrays and lists.
				Component cc = (Component)clone.Invoke(c, null);
				cc.go = copy;
				if (cc is MonoBehaviour mb) mb.awoken = mb.started = mb.onenabled = false;
				copy.components.Add(cc);
				copies[c] = cc;
			}
			foreach (Transform child in source.transform.children.ToArray()) instantiate(child.gameObject, t, false, copies);
			if (parent != null || !top) t.SetParent(top ? parent : (Transform)copies[source.transform.parent], top && worldPositionStays);
			if (!top) return copy;
			foreach (Object o in new List<Object>(copies.Values))
			{
				if (!(o is Component cc) || o is Transform) continue;
				for (Type at = cc.GetType(); at != null && at != typeof(Component); at = at.BaseType)
				{
					foreach (FieldInfo f in at.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.GetValue(cc) is Object v && copies.TryGetValue(v, out Object mapped)) f.SetValue(cc, mapped);
					}
				}
			}
			foreach (Object o in copies.Values)
			{
				if (o is MonoBehaviour b)
				{
					behaviours.Add(b);
					if (b.gameObject.activeInHierarchy) awake(b);
				}
			}
			return original is GameObject ? copy : copies[original];
		}

		/// <summary>Every active object's components of a type, for the host's look at the screen.</summary>
		public static List<T> findAll<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is T tc && !c.destroyed && (!(c is Behaviour b) || b.enabled)) found.Add(tc);
				}
			}
			return found;
		}
	}
}
