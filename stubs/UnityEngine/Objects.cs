// Stand-in for the Unity engine's objects (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour).
// Not Unity's code: only the members that the game's scripts and the example host call, written from them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		// Copies a GameObject with its components and children, as a prefab is instantiated.
		public static Object Instantiate(Object original)
		{
			return ((GameObject)original).Clone(original.name + "(Clone)", null);
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			this.tag = "Untagged";
			this.activeSelf = true;
			this.AddComponent<Transform>();
			all.Add(this);
		}

		public string tag { get; set; }

		public bool activeSelf { get; private set; }

		public Transform transform
		{
			get { return (Transform)this.components[0]; }
		}

		internal bool activeInHierarchy
		{
			get { return this.activeSelf && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			this.activeSelf = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)this.Add(typeof(T));
		}

		public T GetComponent<T>()
		{
			foreach (Component component in this.components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		// Finds an active object by name anywhere in the hierarchy.
		public static GameObject Find(string name)
		{
			return all.Find(o => o.name == name && o.activeInHierarchy);
		}

		private Component Add(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.owner = this;
			this.components.Add(component);
			return component;
		}

		// Public and [SerializeField] fields are copied, as Unity copies what it serializes.
		internal GameObject Clone(string name, Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = this.tag;
			copy.activeSelf = this.activeSelf;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = this.transform.localPosition;
			copy.transform.rotation = this.transform.rotation;
			foreach (Component component in this.components.GetRange(1, this.components.Count - 1))
			{
				Component made = copy.Add(component.GetType());
				for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
						{
							field.SetValue(made, field.GetValue(component));
						}
					}
				}
			}
			for (int i = 0; i < this.transform.childCount; i++)
			{
				Transform child = this.transform.GetChild(i);
				child.gameObject.Clone(child.gameObject.name, copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return this.owner; }
		}

		public Transform transform
		{
			get { return this.owner.transform; }
		}

		public string tag
		{
			get { return this.owner.tag; }
			set { this.owner.tag = value; }
		}

		public T GetComponent<T>()
		{
			return this.owner.GetComponent<T>();
		}
	}

	// Children keep a local position and move with their parent; rotation is the object's own.
	public sealed class Transform : Component
	{
		private List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public Vector3 localPosition { get; set; }

		public Quaternion rotation { get; set; } = Quaternion.identity;

		// Degrees about x, then y; this stand-in's rotations have no roll, so z stays 0.
		public Vector3 localEulerAngles
		{
			get { return Quaternion.Angles(this.forward) * (180 / (float)Math.PI); }
			set { this.rotation = Quaternion.PitchYaw(value.x * Math.PI / 180, value.y * Math.PI / 180); }
		}

		public Vector3 position
		{
			get { return this.parent == null ? this.localPosition : this.parent.position + this.localPosition; }
			set { this.localPosition = this.parent == null ? value : value - this.parent.position; }
		}

		public Vector3 forward
		{
			get { return this.rotation.Rotate(Vector3.forward); }
		}

		public int childCount
		{
			get { return this.children.Count; }
		}

		public Transform GetChild(int index)
		{
			return this.children[index];
		}

		public Transform FindChild(string name)
		{
			return this.children.Find(c => c.gameObject.name == name);
		}

		public void SetParent(Transform parent)
		{
			Vector3 world = this.position;
			if (this.parent != null)
			{
				this.parent.children.Remove(this);
			}
			this.parent = parent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
			this.position = world;
		}

		// Moves along the object's own axes.
		public void Translate(Vector3 translation)
		{
			this.position = this.position + this.rotation.Rotate(translation);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.InvokeRepeating(this, methodName, time, repeatRate);
		}

		// Unity writes print() to its log; here that is standard error.
		public static void print(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
