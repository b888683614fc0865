// Stand-in for the Unity engine (UnityEngine): the object model that the scripts use.
// Only the members that the scripts call, with the engine behaviour that they rely on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original)
		{
			return Clone(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, position);
		}

		// Copies the original's whole GameObject and makes the copy live: its Awake runs now, its Start
		// in the next Start phase of a frame.
		static Object Clone(Object original, Vector3? position)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name, false, false);
			copy.tag = source.tag;
			copy.active = source.active;
			foreach (Component component in source.components)
				copy.components.Add(component.CopyTo(copy));
			if (position.HasValue)
				copy.transform.position = position.Value;
			Engine.Spawn(copy);
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		public static void Destroy(Object obj)
		{
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
			{
				gameObject.destroyed = true;
				foreach (Component component in gameObject.components)
					component.destroyed = true;
			}
			else if (obj != null)
			{
				Component component = (Component)obj;
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}
	}

	public class Component : Object
	{
		internal bool destroyed;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return gameObject.components.OfType<T>().ToArray();
		}

		internal virtual Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Calls the parameterless method of that name once, after that much game time.
		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(this, methodName, time);
		}

		// Calls the method with the value and runs the IEnumerator that it returns, at once up to its
		// first yield, then one step a frame.
		public void StartCoroutine(string methodName, object value)
		{
			Engine.Run(this, methodName, value);
		}

		public void StopAllCoroutines()
		{
			Engine.StopRoutines(this);
		}

		internal override Component CopyTo(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
			copy.started = false;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, live, kept, destroyed;

		public string tag { get; set; }

		// A new GameObject is a live object of the current scene.
		public GameObject(string name) : this(name, true, true)
		{
		}

		internal GameObject(string name, bool live, bool withTransform)
		{
			this.name = name;
			tag = "Untagged";
			if (withTransform)
				AddComponent<Transform>();
			if (live)
				Engine.Spawn(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return active; } }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (live)
				Engine.Awake(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		internal Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public void SetActive(bool value)
		{
			active = value;
		}
	}
}
