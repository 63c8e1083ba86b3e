// A plain stand-in for the Unity engine, not Unity itself: objects, components, transforms and the physics bodies,
// with only the members that the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Num = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Anything but a GameObject fails the cast here, while Unity also clones a component's
		/// object and returns the copy's component; only public fields are copied, where Unity also
		/// copies private fields marked SerializeField.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent = null) where T : Object
		{
			var source = (GameObject)(Object)original;
			var map = new Dictionary<Object, Object>();
			var made = Clone(source, parent, map);
			made.name = source.name + "(Clone)";
			//field values are copied; a reference into the copied hierarchy points at its copy
			foreach (var pair in map.Where(p => p.Key is Component))
				foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					field.SetValue(pair.Value, Map(field.GetValue(pair.Key), map));
			return (T)(Object)made;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var made = Instantiate(original);
			var transform = ((GameObject)(Object)made).transform;
			transform.position = position;
			transform.rotation = rotation;
			return made;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var made = new GameObject(original.name) { tag = original.tag };
			made.SetActive(original.activeSelf);
			made.transform.parent = parent;
			made.transform.localPosition = original.transform.localPosition;
			made.transform.localRotation = original.transform.localRotation;
			made.transform.localScale = original.transform.localScale;
			map[original] = made;
			map[original.transform] = made.transform;
			foreach (var component in original.components)
			{
				var copy = (Component)Activator.CreateInstance(component.GetType());
				copy.gameObject = made;
				made.components.Add(copy);
				map[component] = copy;
			}
			foreach (var child in original.transform.children)
				Clone(child.gameObject, made.transform, map);
			return made;
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			if (value is Object known && map.TryGetValue(known, out var copy))
				return copy;
			if (!(value is Array array))
				return value;
			var copied = (Array)array.Clone();
			for (int i = 0; i < copied.Length; i++)
				copied.SetValue(Map(copied.GetValue(i), map), i);
			return copied;
		}

		//takes effect at the end of the frame, children included
		public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		/// <summary>
		/// Transforms are not in the components list, so FindObjectsOfType&lt;Transform&gt;() gives
		/// none here, unlike Unity; nor does it find GameObjects, which Unity returns.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed, kept;

		//a new object is in the scene, until Engine.Prefab takes it out
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>
		/// GetComponent&lt;Transform&gt;() gives null in this stub, unlike Unity, which returns the
		/// object's transform.
		/// </summary>
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		//the object itself, then its active children
		public T GetComponentInChildren<T>() where T : Component =>
			GetComponent<T>() ?? transform.children.Where(c => c.gameObject.activeInHierarchy)
				.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
	}

	public class MonoBehaviour : Component
	{
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal bool awoken, started;

		//calls the message's method, private ones too, as the engine finds it by name; false when the object is not active
		internal bool Send(string message, params object[] args)
		{
			if (gameObject.destroyed || !gameObject.activeInHierarchy)
				return false;
			var key = (GetType(), message);
			if (!messages.TryGetValue(key, out var method))
				messages[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}

		public void StartCoroutine(IEnumerator routine)
		{
			var running = new Engine.Routine { owner = this, routine = routine };
			Engine.routines.Add(running);
			Engine.Resume(running);
		}

		public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.routine == routine);
	}

	public class Transform : Component
	{
		internal Num.Vector3 localPosition;
		internal Num.Quaternion localRotation = Num.Quaternion.Identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localScale = new Vector3(1, 1, 1);

		Num.Quaternion WorldRotation => parentTransform == null ? localRotation : parentTransform.WorldRotation * localRotation;

		/// <summary>
		/// A parent's localScale is left out, so a child's world position is not scaled by it,
		/// unlike Unity.
		/// </summary>
		Num.Vector3 WorldPosition => parentTransform == null ? localPosition
			: parentTransform.WorldPosition + Num.Vector3.Transform(localPosition, parentTransform.WorldRotation);

		public Vector3 position
		{
			get => new Vector3(WorldPosition);
			set => localPosition = parentTransform == null ? value.N
				: Num.Vector3.Transform(value.N - parentTransform.WorldPosition, Num.Quaternion.Inverse(parentTransform.WorldRotation));
		}

		public Quaternion rotation
		{
			get => new Quaternion(WorldRotation);
			set => localRotation = parentTransform == null ? value.q : Num.Quaternion.Inverse(parentTransform.WorldRotation) * value.q;
		}

		//a new parent keeps the world position and rotation
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var keptPosition = position;
				var keptRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = keptPosition;
				rotation = keptRotation;
			}
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var turn = Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis.N), angle * MathF.PI / 180);
			position = new Vector3(point.N + Num.Vector3.Transform(WorldPosition - point.N, turn));
			rotation = new Quaternion(turn * WorldRotation);
		}

		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

		//moves along the object's own axes
		public void Translate(Vector3 translation) => position = new Vector3(WorldPosition + Num.Vector3.Transform(translation.N, WorldRotation));
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Nothing in this stub moves a body by its velocity, unlike Unity's physics.
		/// </summary>
		public Vector3 velocity;
	}

	//a sphere: its radius is scaled by the largest component of the object's localScale
	public class Collider : Component
	{
		public float radius = 0.5f;

		internal float Radius => radius * Math.Max(transform.localScale.x, Math.Max(transform.localScale.y, transform.localScale.z));
	}
}
