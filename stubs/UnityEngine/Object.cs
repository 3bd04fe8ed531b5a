// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members that the game's scripts call. Simulation.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == other as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Instantiate(original, position, rotation, null);
		}

		// Clones the object tree with its components; references inside the tree point at the clones.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			GameObject source = (original as GameObject) ?? (original as Component).gameObject;
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, parent, clones);
			foreach (KeyValuePair<Object, Object> pair in clones)
			{
				if (!(pair.Key is Component) || pair.Key is Transform)
					continue;
				for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
				{
					if (type == typeof(MonoBehaviour))
						continue;
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(pair.Value, CloneValue(field.GetValue(pair.Key), clones));
				}
			}
			copy.transform.rotation = rotation;
			copy.transform.position = position;
			copy.Wake();
			return (T)clones[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> clones)
		{
			GameObject copy = new GameObject(source.name);
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			copy.transform.parent = parent;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = source.transform.position;
			clones[source] = copy;
			clones[source.transform] = copy.transform;
			foreach (Component component in source.components)
			{
				if (!(component is Transform))
					clones[component] = copy.AddComponent(component.GetType(), false);
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, copy.transform, clones);
			return copy;
		}

		static object CloneValue(object value, Dictionary<Object, Object> clones)
		{
			Object clone;
			if (value is Object reference && clones.TryGetValue(reference, out clone))
				return clone;
			if (value is Object[] array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CloneValue(array[i], clones), i);
				return copy;
			}
			return value;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Simulation.Schedule(obj, t);
		}

		/// <summary>
		/// Unity honours DontDestroyOnLoad only for root objects; this stub marks any object, with
		/// no check.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((target as GameObject) ?? (target as Component).gameObject).keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		public int layer;

		public bool activeSelf { get; internal set; }
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = (Transform)AddComponent(typeof(Transform), false);
			Simulation.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Wake();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T), true);
		}

		internal Component AddComponent(Type type, bool wake)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (wake)
				Wake();
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
					return found;
			}
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		/// <summary>
		/// Unlike Unity, whose GetComponentsInChildren() leaves out inactive objects by default,
		/// this stub also returns components on inactive ones.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			foreach (GameObject obj in Tree())
			{
				foreach (Component component in obj.components)
				{
					if (component is T item)
						found.Add(item);
				}
			}
			return found.ToArray();
		}

		internal List<GameObject> Tree()
		{
			List<GameObject> tree = new List<GameObject> { this };
			foreach (Transform child in transform.children)
				tree.AddRange(child.gameObject.Tree());
			return tree;
		}

		// Awake reaches each behaviour once, when its object is first active in the hierarchy.
		internal void Wake()
		{
			foreach (GameObject obj in Tree())
			{
				if (!obj.activeInHierarchy)
					continue;
				foreach (Component component in obj.components.ToArray())
				{
					if (component is MonoBehaviour behaviour && !behaviour.awoken)
					{
						behaviour.awoken = true;
						Simulation.Send(behaviour, "Awake");
					}
				}
			}
		}

		/// <summary>
		/// Unity's primitives get a MeshFilter too, and a collider matching their shape; this stub
		/// gives any type only a MeshRenderer and a BoxCollider.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject obj = new GameObject(type.ToString());
			obj.AddComponent<MeshRenderer>();
			obj.AddComponent<BoxCollider>();
			return obj;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time)
		{
			Simulation.Later(this, methodName, null, time);
		}

		// Runs the routine at once up to its first yield, as the engine does.
		public void StartCoroutine(IEnumerator routine)
		{
			Simulation.Resume(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	// World-space position and rotation; moving a transform moves its children with it.
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform m_Parent;
		Vector3 m_Position;
		/// <summary>
		/// Setting rotation here turns only this transform; in Unity its children turn round it as
		/// well.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// Stored only: unlike Unity, scale here never moves or sizes the children.
		/// </summary>
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return m_Position; }
			set
			{
				foreach (Transform child in children)
					child.position += value - m_Position;
				m_Position = value;
			}
		}

		public Vector3 forward
		{
			get { return rotation.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return Vector3.Cross(rotation.up, rotation.forward); }
		}

		public Vector3 up
		{
			get { return rotation.up; }
		}

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (m_Parent is not null)
					m_Parent.children.Remove(this);
				m_Parent = value;
				if (value is not null)
					value.children.Add(this);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}
}
