// Stand-in for the game engine (UnityEngine): an object in the world holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, keep;
		bool isActive = true;
		readonly Transform t;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			t = new Transform();
			t.go = this;
			components.Add(t);
			World.objects.Add(this);
		}

		public Transform transform { get { return t; } }

		// Only this object (as the engine of this era has it); a newly active script gets its Awake.
		public bool active
		{
			get { return isActive; }
			set
			{
				isActive = value;
				if (value) World.WakeWaiting(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (var child in t.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		// Adds the [RequireComponent] types first; a script gets serialized defaults, then Awake
		// (at once while scripts run, after the build during a level build).
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				Serializer.FillDefaults(mb);
				World.Added(mb);
			}
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		// Itself first, then the children depth-first; the components of inactive objects are skipped.
		public Component GetComponentInChildren(Type type)
		{
			var all = GetComponentsInChildren(type);
			return all.Length > 0 ? all[0] : null;
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			Collect(type, found);
			return found.ToArray();
		}

		void Collect(Type type, List<Component> found)
		{
			if (isActive) foreach (var c in components) if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (var child in t.children) child.gameObject.Collect(type, found);
		}

		public void SendMessage(string methodName) { World.Send(this, methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { World.Send(this, methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { World.Send(this, methodName, value, options); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public static GameObject FindWithTag(string tag)
		{
			var all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var found = new List<GameObject>();
			foreach (var go in World.Live()) if (go.isActive && go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}
}
