// Not a Unity API: the stand-in's own frame driver, which does the engine's part for the player and
// the tests. It registers and loads scenes, makes prefabs, hands in the input for the next frame and
// runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public bool stopped;
		}

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static double now;
		internal static string pendingScene;

		public static bool QuitCalled { get; internal set; }

		// The live objects, in the order they were created.
		public static GameObject[] Objects
		{
			get { return objects.Where(gameObject => !gameObject.destroyed).ToArray(); }
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		// A prefab is not live: it gets no Awake, Start or Update until it is instantiated.
		public static GameObject Prefab(string name)
		{
			return new GameObject(name, false, true);
		}

		// Destroys every object not kept by DontDestroyOnLoad, then builds the named scene.
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (GameObject gameObject in objects.ToArray())
				if (!gameObject.kept)
					Object.Destroy(gameObject);
			Purge();
			Action build;
			if (scenes.TryGetValue(name, out build))
				build();
			else
				Console.WriteLine("Level '" + name + "' couldn't be loaded because it is not registered");
		}

		// Ends everything, kept objects too, and starts game time and input anew.
		public static void Reset()
		{
			foreach (GameObject gameObject in objects)
				Object.Destroy(gameObject);
			Purge();
			now = 0;
			Time.time = Time.deltaTime = 0;
			pendingScene = null;
			QuitCalled = false;
			ClearInput();
		}

		public static void Press(KeyCode key)
		{
			Input.keys.Add(key);
		}

		public static void Click(Vector2 screenPosition)
		{
			Input.mouseDown = true;
			Input.mousePosition = screenPosition;
		}

		public static void Touch(Vector2 screenPosition, TouchPhase phase)
		{
			Input.touches = new[] { new Touch { position = screenPosition, phase = phase } };
		}

		// One frame: Starts, Updates, due Invokes, one step of each coroutine, then beforeLoad (where the
		// player draws) and a pending LoadLevel.
		public static void Frame(float deltaTime, Action beforeLoad = null)
		{
			now += deltaTime;
			Time.deltaTime = deltaTime;
			Time.time = (float)now;
			for (int i = 0; i < behaviours.Count; i++)
			{
				if (!behaviours[i].started && Running(behaviours[i]))
				{
					behaviours[i].started = true;
					Call(behaviours[i], "Start");
				}
			}
			for (int i = 0; i < behaviours.Count; i++)
				if (behaviours[i].started && Running(behaviours[i]))
					Call(behaviours[i], "Update");
			foreach (Invocation invocation in invocations.Where(due => due.due <= now + 1E-06).OrderBy(due => due.due).ToArray())
			{
				invocations.Remove(invocation);
				if (!invocation.owner.destroyed)
					Call(invocation.owner, invocation.method);
			}
			foreach (Routine routine in routines.ToArray())
				if (!routine.stopped && Running(routine.owner))
					Step(routine);
			if (beforeLoad != null)
				beforeLoad();
			ClearInput();
			if (pendingScene != null)
				LoadScene(pendingScene);
			Purge();
		}

		internal static void Spawn(GameObject gameObject)
		{
			gameObject.live = true;
			objects.Add(gameObject);
			foreach (Component component in gameObject.components.ToArray())
				Awake(component);
		}

		internal static void Awake(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				behaviours.Add(behaviour);
				Call(behaviour, "Awake");
			}
		}

		internal static void Schedule(MonoBehaviour owner, string method, float seconds)
		{
			invocations.Add(new Invocation { owner = owner, method = method, due = now + seconds });
		}

		internal static void Run(MonoBehaviour owner, string method, object value)
		{
			MethodInfo info = owner.GetType().GetMethods(Members).First(m => m.Name == method && m.GetParameters().Length == 1);
			try
			{
				Routine routine = new Routine { owner = owner, steps = (IEnumerator)info.Invoke(owner, new[] { value }) };
				routines.Add(routine);
				Step(routine);
			}
			catch (TargetInvocationException e)
			{
				Print(e.InnerException);
			}
		}

		internal static void StopRoutines(MonoBehaviour owner)
		{
			foreach (Routine routine in routines)
				if (routine.owner == owner)
					routine.stopped = true;
		}

		static bool Running(MonoBehaviour behaviour)
		{
			return !behaviour.destroyed && behaviour.gameObject.active && !behaviour.gameObject.destroyed;
		}

		static void Step(Routine routine)
		{
			try
			{
				routine.stopped = !routine.steps.MoveNext();
			}
			catch (Exception e)
			{
				routine.stopped = true;
				Print(e);
			}
		}

		// An exception from a script is printed and the frame goes on, as the engine does.
		static void Call(MonoBehaviour behaviour, string method)
		{
			MethodInfo info = behaviour.GetType().GetMethod(method, Members, null, Type.EmptyTypes, null);
			if (info == null)
				return;
			try
			{
				info.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				Print(e.InnerException);
			}
		}

		static void Print(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + e.TargetSite.DeclaringType.Name + "." + e.TargetSite.Name + ")");
		}

		static void ClearInput()
		{
			Input.keys.Clear();
			Input.mouseDown = false;
			Input.touches = new Touch[0];
		}

		static void Purge()
		{
			objects.RemoveAll(gameObject => gameObject.destroyed);
			behaviours.RemoveAll(behaviour => behaviour.destroyed);
			invocations.RemoveAll(invocation => invocation.owner.destroyed);
			routines.RemoveAll(routine => routine.stopped || routine.owner.destroyed);
		}
	}
}
