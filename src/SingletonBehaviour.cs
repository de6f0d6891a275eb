using UnityEngine;

/// <summary>
/// Base of the one-per-scene panels and systems. Instance is looked up among all loaded objects,
/// inactive ones included, so it answers before the object has woken and while its panel is hidden.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				Object[] found = Resources.FindObjectsOfTypeAll(typeof(T));
				instance = found.Length > 0 ? (T)found[0] : null;
			}
			return instance;
		}
	}
}
