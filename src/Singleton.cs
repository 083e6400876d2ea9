using UnityEngine;

/// <summary>
/// One shared component of type T, kept across scenes. Instance is the scene's own object when
/// there is one, otherwise a new GameObject with the component. The first instance to wake wins;
/// a later duplicate removes only its own component (its GameObject stays), and subclasses that
/// override Awake stop when _instance is not them.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));
				if (_instance == null)
				{
					// AddComponent runs Awake, which keeps the new object across scenes.
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				else
				{
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		if (_instance == null)
		{
			_instance = this as T;
			DontDestroyOnLoad(gameObject);
		}
		else if (_instance != this)
		{
			Destroy(this);
		}
	}
}
