// Stand-in for the engine's scene objects (namespace UnityEngine): Object with Instantiate and
// Destroy, GameObject, Component, Behaviour, MonoBehaviour and Transform. Only what the scripts in
// src/ call, and what the host needs to build a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// Clones the whole hierarchy of original where it stands and returns the clone of what it
		/// was given. Scripts are constructed anew and get the original's public serialized fields;
		/// references into the hierarchy point at the clone's own parts.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			GameObject clone = CloneTree(source, null, clones, scripts);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = source.transform.position;
			clone.transform.localRotation = source.transform.rotation;
			foreach (MonoBehaviour script in scripts)
				CopyFields(script, (MonoBehaviour)clones[script], clones);
			foreach (MonoBehaviour script in scripts)
				Engine.Attach((MonoBehaviour)clones[script]);
			return clones[original];
		}

		/// <summary>
		/// Takes the object and its children out of the scene at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is Component)
				obj = ((Component)obj).gameObject;
			Engine.Destroy((GameObject)obj);
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> clones, List<MonoBehaviour> scripts)
		{
			GameObject clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.transform.parent = parent;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			clones[source] = clone;
			clones[source.transform] = clone.transform;
			foreach (Component component in source.components)
			{
				if (component is Transform)
					continue;
				Component copy;
				if (component is MonoBehaviour)
				{
					copy = (Component)Activator.CreateInstance(component.GetType());
					scripts.Add((MonoBehaviour)component);
				}
				else
					copy = component.Copy();
				clone.Add(copy);
				clones[component] = copy;
			}
			foreach (Transform child in source.transform)
				CloneTree(child.gameObject, clone.transform, clones, scripts);
			return clone;
		}

		private static void CopyFields(MonoBehaviour original, MonoBehaviour clone, Dictionary<Object, Object> clones)
		{
			for (Type type = original.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if ((field.Attributes & (FieldAttributes.NotSerialized | FieldAttributes.InitOnly)) != 0)
						continue;
					Type fieldType = field.FieldType;
					if (!fieldType.IsValueType && fieldType != typeof(string) && !typeof(Object).IsAssignableFrom(fieldType))
						continue;
					object value = field.GetValue(original);
					Object reference = value as Object;
					if (reference != null && clones.ContainsKey(reference))
						value = clones[reference];
					field.SetValue(clone, value);
				}
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		private readonly Transform ownTransform;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			Add(ownTransform);
			Engine.Register(this);
		}

		public Transform transform { get { return ownTransform; } }

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }

		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }

		internal void Add(Component component)
		{
			component.owner = this;
			components.Add(component);
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			Add(component);
			if (component is MonoBehaviour)
				Engine.Attach((MonoBehaviour)component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in components)
				if (type.IsInstanceOfType(component))
					return component;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component component in components)
				if (component.GetType().Name == type)
					return component;
			return null;
		}

		/// <summary>
		/// Calls the named method on every script of this object; with no receiver it logs an
		/// error and goes on.
		/// </summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				MonoBehaviour script = component as MonoBehaviour;
				if (script != null && Engine.Call(script, methodName))
					received = true;
			}
			if (!received)
				Engine.Log("error: SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>
		/// The first object in the scene with that name, at any depth.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.Find(name);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Animation animation { get { return owner.animation; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return owner.GetComponent(type);
		}

		public void SendMessage(string methodName)
		{
			owner.SendMessage(methodName);
		}

		/// <summary>
		/// A copy of an engine component's state, for Instantiate.
		/// </summary>
		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public bool useGUILayout = true;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		/// <summary>
		/// Runs the routine to its first yield at once; the engine resumes it after each Update.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();
		private Quaternion ownLocalRotation = Quaternion.identity;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Quaternion localRotation
		{
			get { return ownLocalRotation; }
			set { ownLocalRotation = Quaternion.Normalize(value); }
		}

		/// <summary>
		/// Setting the parent keeps the local placement, as the host builds scenes in local terms.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * Quaternion.Normalize(value); }
		}

		/// <summary>
		/// The rotation as degrees about z, then x, then y, each read back from 0 to 360.
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = forward;
				return new Vector3(Degrees(Math.Asin(Math.Clamp(-f.y, -1f, 1f))), Degrees(Math.Atan2(f.x, f.z)), Degrees(Math.Atan2(right.y, up.y)));
			}
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		private static float Degrees(double radians)
		{
			return (float)((radians / Math.PI * 180.0 + 360.0) % 360.0);
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		/// <summary>
		/// Turns by Euler angles in degrees about its own axes.
		/// </summary>
		public void Rotate(float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler(x, y, z);
		}

		/// <summary>
		/// Turns by angle degrees about the world axis through point, which carries its position
		/// round too.
		/// </summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		/// <summary>
		/// Moves along its own axes; the direction is rotated, not scaled.
		/// </summary>
		public void Translate(float x, float y, float z)
		{
			position = position + rotation * new Vector3(x, y, z);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 scaled = new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
			Vector3 local = localPosition + localRotation * scaled;
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		/// <summary>
		/// The inverse of TransformPoint; an axis scaled to zero maps to 0.
		/// </summary>
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			if (parentTransform != null)
				point = parentTransform.InverseTransformPoint(point);
			Vector3 v = Quaternion.Inverse(localRotation) * (point - localPosition);
			Vector3 s = localScale;
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Inverse(rotation) * direction;
		}

		internal bool HasZeroScale()
		{
			for (Transform t = this; t != null; t = t.parentTransform)
				if (t.localScale.x == 0f || t.localScale.y == 0f || t.localScale.z == 0f)
					return true;
			return false;
		}

		internal override Component Copy()
		{
			throw new InvalidOperationException("a Transform is cloned with its GameObject");
		}
	}
}
