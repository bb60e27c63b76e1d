// Stand-in for UnityEngine's Component (plain C#, no engine): lives on a GameObject, forwards lookups to it.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject._transform; } }

		public override string name
		{
			get { return _gameObject._name; }
			set { _gameObject._name = value; }
		}

		public string tag
		{
			get { return _gameObject.tag; }
			set { _gameObject.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return _gameObject.CompareTag(tag);
		}

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }

		// Unity 4 shortcuts.
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			_gameObject.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			_gameObject.BroadcastMessage(methodName, parameter, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			_gameObject.BroadcastMessage(methodName, null, options);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
