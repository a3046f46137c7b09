// A plain stand-in for the Unity engine, not the engine: objects, components and their lifecycle.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }
		public HideFlags hideFlags { get; set; }

		/// <summary>
		/// A destroyed object compares equal to null, as the engine's does.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aLive = !ReferenceEquals(a, null) && !a.destroyed;
			bool bLive = !ReferenceEquals(b, null) && !b.destroyed;
			return aLive || bLive ? ReferenceEquals(a, b) : true;
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		private static readonly List<Object> pendingDestroys = new List<Object>();

		/// <summary>
		/// As in the engine, the object goes when the host calls DestroyPending: after the frame's
		/// updates, or before the next frame for one asked for while a scene loads.
		/// </summary>
		public static void Destroy(Object obj) => pendingDestroys.Add(obj);

		internal static void DestroyPending()
		{
			foreach(Object obj in pendingDestroys.ToArray())
			{
				pendingDestroys.Remove(obj);
				DestroyImmediate(obj);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if(obj == null)
			{
				return;
			}

			if(obj is GameObject gameObject)
			{
				foreach(Component component in gameObject.components.ToArray())
				{
					DestroyImmediate(component);
				}
				foreach(Transform child in gameObject.transform.children.ToArray())
				{
					DestroyImmediate(child.gameObject);
				}
				gameObject.transform.parent?.children.Remove(gameObject.transform);
				GameObject.all.Remove(gameObject);
			}
			else if(obj is Component component)
			{
				if(component is Behaviour behaviour)
				{
					behaviour.Disable();
					if(behaviour.awake)
					{
						behaviour.Send("OnDestroy");
					}
				}
				component.gameObject.components.Remove(component);
			}

			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target) => ((GameObject) target).keep = true;

		public static T[] FindObjectsOfType<T>() where T : Object =>
			GameObject.all.SelectMany(gameObject => gameObject.components).OfType<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;

		public bool activeSelf { get; private set; } = true;
		public int layer { get; set; }
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		/// <summary>
		/// Kept across scene loads when its root was given to DontDestroyOnLoad.
		/// </summary>
		internal bool kept => transform.parent == null ? keep : transform.parent.gameObject.kept;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if(activeSelf)
			{
				(component as Behaviour)?.Wake();
			}
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Awake and OnEnable of the components added while inactive wait for this.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if(value)
			{
				foreach(Behaviour behaviour in components.OfType<Behaviour>().ToArray())
				{
					behaviour.Wake();
				}
			}
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject primitive = new GameObject(type.ToString());
			primitive.AddComponent<MeshRenderer>();
			primitive.AddComponent<MeshCollider>();
			return primitive;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>() =>
			gameObject.components.OfType<T>().Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
	}

	public class Behaviour : Component
	{
		internal bool awake;
		internal bool started;
		private bool onEnableSent;
		private bool isEnabled = true;

		/// <summary>
		/// Once awake and active, turning it on sends OnEnable and turning it off sends OnDisable.
		/// </summary>
		public bool enabled
		{
			get => isEnabled;
			set
			{
				bool changed = value != isEnabled;
				isEnabled = value;
				if(changed && awake && gameObject.activeSelf)
				{
					if(value)
					{
						Enable();
					}
					else
					{
						Disable();
					}
				}
			}
		}

		/// <summary>
		/// Engine messages are private methods found by name.
		/// </summary>
		internal void Send(string message, params object[] args)
		{
			if(!destroyed)
			{
				GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?
					.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		internal void Wake()
		{
			if(awake)
			{
				return;
			}
			awake = true;
			Send("Awake");
			if(enabled && !destroyed)
			{
				Enable();
			}
		}

		private void Enable()
		{
			onEnableSent = true;
			Send("OnEnable");
		}

		internal void Disable()
		{
			if(onEnableSent)
			{
				onEnableSent = false;
				Send("OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; }

		/// <summary>
		/// The parent's position plus localPosition; no rotation or scale is applied.
		/// </summary>
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public void SetParent(Transform newParent)
		{
			Vector3 worldPosition = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent.children.Add(this);
			position = worldPosition;
		}
	}
}
