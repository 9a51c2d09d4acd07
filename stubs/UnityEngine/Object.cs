// Stand-in for Unity's engine: Object, GameObject, Component, Behaviour, MonoBehaviour. Not Unity; only what the project's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		string objname = "";

		public virtual string name { get { return objname; } set { objname = value; } }

		static bool isNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !isNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (isNull(a) || isNull(b)) return isNull(a) && isNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && isNull(this); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		public static void Destroy(Object o) { Engine.destroy(o, 0f); }

		public static void Destroy(Object o, float t) { Engine.destroy(o, t); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.instantiate(original, null, false, null); }

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Engine.instantiate(original, parent, worldPositionStays, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			T copy = (T)Engine.instantiate(original, parent, true, null);
			Transform t = copy as Transform ?? (copy as GameObject)?.transform ?? (copy as Component)?.transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		internal bool placeholder;

		internal bool cloned;

		internal bool keep;

		bool active = true;

		public readonly Transform transform;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			// Every GameObject here gets a RectTransform as its transform, where new GameObject()
			// in Unity gets a plain Transform.
			transform = new RectTransform();
			transform.go = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			Engine.activeChanged(this, was);
		}

		public Component GetComponent(Type t)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && t.IsInstanceOfType(c)) return c;
			}
			// On a placeholder object a missing component is created, or for project types taken
			// from the scene, where Unity returns null when the object lacks that component.
			if (!placeholder || destroyed || t.IsAbstract || !typeof(Component).IsAssignableFrom(t)) return null;
			return Engine.isProjectType(t) && !cloned && Engine.sceneComponent(t) ? Engine.sceneComponent(t) : Engine.addComponent(this, t);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>()
		{
			List<T> found = components.FindAll(c => !c.destroyed && c is T).ConvertAll(c => (T)(object)c);
			// A placeholder with no match gets 64 new components of that type, where Unity returns
			// an empty array.
			if (found.Count == 0 && placeholder && !typeof(T).IsAbstract)
			{
				for (int i = 0; i < 64; i++) found.Add((T)(object)Engine.addComponent(this, typeof(T)));
			}
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = components.FindAll(c => !c.destroyed && c is T).ConvertAll(c => (T)(object)c);
			foreach (Transform child in transform.children)
			{
				if (child.gameObject.activeInHierarchy) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)Engine.addComponent(this, typeof(T)); }
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.transform; } }

		public override string name { get { return go.name; } set { go.name = value; } }

		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		public T[] GetComponents<T>() { return go.GetComponents<T>(); }

		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool isenabled = true;

		public bool enabled
		{
			get { return isenabled; }
			set
			{
				if (isenabled == value) return;
				isenabled = value;
				if (this is MonoBehaviour mb) Engine.enabledChanged(mb);
			}
		}

		public bool isActiveAndEnabled { get { return isenabled && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;

		internal bool started;

		internal bool onenabled;

		public void Invoke(string methodName, float time) { Engine.invoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }

		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

		public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == this && i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.startCoroutine(this, routine); }

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

		public void StopAllCoroutines() { Engine.coroutines.ForEach(c => { if (c.owner == this) c.done = true; }); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;

		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();

		internal object waiting;

		internal float resumeAt;

		internal bool done;
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }

		public bool MoveNext() { return keepWaiting; }

		public void Reset() { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}
}
