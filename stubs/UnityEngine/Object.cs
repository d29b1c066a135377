// Stand-in for the Unity engine: Object, GameObject, Component, MonoBehaviour and Transform, with
// the scene look-ups, Instantiate and Destroy that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		/// <summary>
		/// Set when the object has left the scene; from then on it compares equal to null.
		/// </summary>
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if(aNull || bNull){
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)(Object)Engine.instantiate((GameObject)(Object)original);
		}

		public static void Destroy(Object obj)
		{
			Engine.destroying.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach(Component component in Engine.components){
				if(component is T t && !component.destroyed){
					found.Add(t);
				}
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		public Transform transform { get; }
		internal List<Component> components = new List<Component>();
		internal bool inScene;

		/// <summary>
		/// A new object stays out of the scene, as a prefab, until Engine.load takes it in.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
		}

		public static GameObject Find(string name)
		{
			foreach(GameObject obj in Engine.objects){
				if(obj.name == name && !obj.destroyed){
					return obj;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component component in components){
				if(component is T t){
					return t;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach(Transform child in transform.children){
				if(found == null){
					found = child.gameObject.GetComponentInChildren<T>();
				}
			}
			return found;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// A TextMesh brings its Renderer with it; a component added to a scene object gets Awake at
		/// once.
		/// </summary>
		public Component AddComponent(Type type)
		{
			if(type == typeof(TextMesh) && GetComponent<Renderer>() == null){
				AddComponent(typeof(Renderer));
			}
			Component component = Engine.create(type, this);
			if(inScene){
				Engine.components.Add(component);
				Engine.send(component, "Awake");
			}
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		/// <summary>
		/// Creation order, which Awake and Start follow.
		/// </summary>
		internal int order;
		internal bool started;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.startCoroutine(this, routine);
		}
	}

	/// <summary>
	/// position is the parent's position plus localPosition, and eulerAngles the parent's angles
	/// plus localEulerAngles; the parent's rotation and scale are not applied to children.
	/// </summary>
	public class Transform : Component
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles
		{
			get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		/// <summary>
		/// Changing the parent keeps the world position and angles, as Unity does.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Vector3 worldAngles = eulerAngles;
				if(parentTransform != null){
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if(value != null){
					value.children.Add(this);
				}
				position = worldPosition;
				eulerAngles = worldAngles;
			}
		}

		public Transform Find(string name)
		{
			foreach(Transform child in children){
				if(child.name == name){
					return child;
				}
			}
			return null;
		}

		public void Rotate(Vector3 eulers)
		{
			localEulerAngles = localEulerAngles + eulers;
		}
	}
}
