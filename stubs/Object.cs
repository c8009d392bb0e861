// Stand-in of the Unity engine (Unity 4 API): objects, components and the scene graph.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		// A destroyed object tests as null
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return a ? ReferenceEquals(a, b) : !b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return base.Equals(o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		// Takes effect at the end of the frame, or t seconds later
		public static void Destroy(Object obj, float t = 0)
		{
			Host.pending.Add((obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Host.kept.Add(target);
		}

		public static Object FindObjectOfType(System.Type type)
		{
			return FindObjectsOfType(type).Cast<Object>().FirstOrDefault();
		}

		// The array's runtime type is type[]
		public static Object[] FindObjectsOfType(System.Type type)
		{
			Component[] found = Host.Active().Where(type.IsInstanceOfType).ToArray();
			Object[] result = (Object[])System.Array.CreateInstance(type, found.Length);
			found.CopyTo(result, 0);
			return result;
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal List<Component> components = new List<Component>();

		/// <summary>
		/// An unnamed object gets an empty name here, where Unity names it "New Game Object".
		/// </summary>
		public GameObject(string name = "")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }

		public void SetActive(bool value)
		{
			// Deactivating calls OnDisable, but reactivating calls no OnEnable here, where Unity
			// does.
			if(!value && activeInHierarchy)
				Host.Disable(this);
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			// Only Awake is called here; Unity also calls OnEnable right after it.
			Host.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// Self, then children depth first
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			// Components of inactive children are included here; Unity's GetComponentsInChildren
			// leaves them out by default.
			return components.OfType<T>()
				.Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public static GameObject FindWithTag(string tag)
		{
			// Any tag string is accepted and an unmatched one gives null, where Unity throws for a
			// tag that is not defined.
			return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled here calls neither OnEnable nor OnDisable, where Unity calls them.
		/// </summary>
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		// Parent scale is left out
		public Vector3 position
		{
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value; }
		}

		public Quaternion rotation
		{
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		// Setting the parent keeps the world position and rotation
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if(parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if(value) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}
	}
}
