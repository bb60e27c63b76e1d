/*
 * Base of the game's one-of-a-kind managers: Instance finds the live T (managers that are prefabs
 * with clips sit in the scene), else makes one on a new GameObject.
 */
using UnityEngine;

public class UnitySingleton<T> : MonoBehaviour where T : Component
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}
}
