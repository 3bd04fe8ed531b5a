// Stand-in for the Unity engine's player loop, on a simulated clock of fixed 0.02 s steps, and the
// small runner that the host's part calls: Step, Advance and ClearScene. It is no engine: nothing is
// drawn, played or animated, and physics is only velocity and trigger boxes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Simulation
	{
		class Task
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public double due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Task> tasks = new List<Task>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly HashSet<KeyValuePair<Rigidbody, BoxCollider>> touching = new HashSet<KeyValuePair<Rigidbody, BoxCollider>>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static double now;

		public static void Advance(float seconds)
		{
			for (double end = now + seconds - 1e-6; now < end;)
				Step();
		}

		// One step: Start, FixedUpdate, physics and triggers, Update, due Invokes and coroutines,
		// then due Destroys.
		public static void Step()
		{
			now += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours())
				Send(behaviour, "FixedUpdate");
			List<Rigidbody> bodies = Active<Rigidbody>();
			foreach (Rigidbody body in bodies)
				body.transform.position += body.velocity * Time.deltaTime;
			List<BoxCollider> boxes = Active<BoxCollider>();
			foreach (Rigidbody body in bodies)
			{
				foreach (BoxCollider box in boxes)
				{
					KeyValuePair<Rigidbody, BoxCollider> pair = new KeyValuePair<Rigidbody, BoxCollider>(body, box);
					// Only the body's position point is tested against the box, and a body leaving
					// a box just drops the pair with no message; Unity instead tests the collider
					// shapes and sends OnTriggerExit.
					if (body.gameObject == box.gameObject || !box.Contains(body.transform.position))
						touching.Remove(pair);
					else if (touching.Add(pair))
					{
						Message(body.gameObject, "OnTriggerEnter", box);
						Message(box.gameObject, "OnTriggerEnter", body.GetComponent<Collider>());
					}
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours())
				Send(behaviour, "Update");
			foreach (Task task in tasks.ToArray())
			{
				if (task.due > now + 1e-6)
					continue;
				tasks.Remove(task);
				if (task.owner == null)
					continue;
				if (task.routine == null)
					Send(task.owner, task.method);
				else
					Resume(task.owner, task.routine);
			}
			foreach (KeyValuePair<Object, double> pending in destroys.ToArray())
			{
				if (pending.Value <= now + 1e-6)
				{
					destroys.Remove(pending);
					DestroyNow(pending.Key);
				}
			}
		}

		// Destroys every object of the scene but those kept with DontDestroyOnLoad.
		public static void ClearScene()
		{
			foreach (GameObject obj in objects.ToArray())
			{
				if (obj.transform.parent is null && !obj.keep)
					DestroyNow(obj);
			}
			tasks.RemoveAll(task => task.owner == null);
			destroys.RemoveAll(pending => pending.Key == null);
			touching.Clear();
		}

		internal static void Later(MonoBehaviour owner, string method, IEnumerator routine, float delay)
		{
			tasks.Add(new Task { owner = owner, method = method, routine = routine, due = now + delay });
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				Later(owner, null, routine, wait != null ? wait.seconds : Time.deltaTime);
			}
		}

		internal static void Schedule(Object obj, float delay)
		{
			if (obj != null)
				destroys.Add(new KeyValuePair<Object, double>(obj, now + delay));
		}

		// Calls the named method, private ones too, when the behaviour's class has it.
		internal static void Send(MonoBehaviour behaviour, string name, params object[] args)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(behaviour.GetType(), name);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
				methods[key] = method = key.Key.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}

		static void Message(GameObject obj, string name, object arg)
		{
			foreach (Component component in obj.components.ToArray())
			{
				if (component is MonoBehaviour behaviour && behaviour.enabled)
					Send(behaviour, name, arg);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is Component component)
			{
				if (component is MonoBehaviour behaviour && behaviour.awoken)
					Send(behaviour, "OnDestroy");
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject root = (GameObject)obj;
			List<GameObject> tree = root.Tree();
			foreach (GameObject part in tree)
			{
				foreach (Component item in part.components.ToArray())
				{
					if (item is MonoBehaviour behaviour && behaviour.awoken)
						Send(behaviour, "OnDestroy");
				}
			}
			root.transform.parent = null;
			foreach (GameObject part in tree)
			{
				part.destroyed = true;
				objects.Remove(part);
				foreach (Component item in part.components)
					item.destroyed = true;
			}
		}

		static List<T> Active<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject obj in objects.ToArray())
			{
				if (!obj.activeInHierarchy)
					continue;
				foreach (Component component in obj.components)
				{
					if (component is T item)
						found.Add(item);
				}
			}
			return found;
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Active<MonoBehaviour>().FindAll(behaviour => behaviour.enabled);
		}
	}
}
