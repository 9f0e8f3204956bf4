using UnityEngine;

/// <summary>
/// Singleton MonoBehaviour class
/// </summary>
public class SingletonMonoBehaviour <T>: MonoBehaviour where T : MonoBehaviour{
	
	private static T instance;

	public static T Instance{
		get{
			// The first access looks up an object of type T in the scene and caches it. If none
			// exists, it logs an error and returns null, and the next access searches again.
			if (instance == null) {
				instance = (T) FindObjectOfType (typeof(T));

				if (instance == null) {
					Debug.LogError (typeof(T) + "is nothing");
				}
			}
			return instance;
		}
	}
}
