// Stand-in for the Unity engine: Component and Behaviour (owner object, lookups, messages, enabled).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Component forwards its name, tag, transform, component lookups, SendMessage and the Unity 4
	/// shortcut properties to its owning GameObject; setting Behaviour.enabled to a new value hands
	/// a MonoBehaviour to Engine.Sync.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string tag) { return go.tag == tag; }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }

		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }

		// Unity 4 shortcuts.
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Camera camera { get { return go.camera; } }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		// On a MonoBehaviour of an active object a change calls OnEnable or OnDisable.
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour) Engine.Sync((MonoBehaviour)this);
			}
		}
	}
}
