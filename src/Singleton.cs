/*
 * Generic base that gives a MonoBehaviour type T a static instance found by searching the loaded
 * scenes. It never creates an object, so instance is null when no T exists. A found instance is
 * cached in _instance, and the search repeats while the cache is empty. After OnApplicationQuit
 * sets the quitting flag, instance returns null with a warning when no T is left.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T instance {
		get {
			// Set for this type once the application quits; while shutting down, instance returns
			// null once no instance of the type is left.
			if( applicationIsQuitting && Application.isPlaying && FindObjectsOfType(typeof(T)).Length == 0)
			{
				Debug.LogWarning("<color=green>[Singleton]</color> Instance '"+ typeof(T) +
					"' already destroyed on application quit."+
					"\r\n                        Won't create again - returning null.");
				return null;
			}

			// Static fields are separate for each closed type T, so each singleton type has its
			// own lock, cache and quitting flag.
			lock(_lock)
			{
				if( _instance == null)
				{
					Object[] instances = FindObjectsOfType(typeof(T));

					// With several objects of type T, an error is logged and the first one found
					// is kept. With none, _instance stays null and the next access searches again.
					if ( instances.Length > 1 )
					{
						Debug.LogError("<color=green>[Singleton]</color> Something went really wrong " +
							" - there should never be more than 1 singleton!" +
							" [" + typeof(T) + " ]" +
							" Reopenning the scene might fix it.");

						_instance = (T) instances[ 0 ];
					}
					else if ( instances.Length ==1 )
					{
						_instance = (T) instances [ 0 ];
						Logger.Log (  "Singleton", "Using instance already created: " + _instance.gameObject.name );
					}
				}

				return _instance;
			}
		}
	}

	/// <summary>
	/// The quitting flag is set only here, so a subclass that overrides this without calling the
	/// base method leaves it false.
	/// </summary>
	protected virtual void OnApplicationQuit()
	{
		applicationIsQuitting = true;
	}

	private static object _lock = new object();
	private static bool applicationIsQuitting = false;
}
