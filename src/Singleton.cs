using UnityEngine;

/// <summary>
/// Base of the game's controllers. Instance finds or creates the one object of T, named
/// "(singleton) T" so that eAppState.PreLaunched destroys it on a scene reload. A destroyed
/// instance compares equal to null, so the next Instance call creates it again.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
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
                {
                    // A new object is active, so the instance can host coroutines for its views.
                    GameObject singleton = new GameObject("(singleton) " + typeof(T));
                    _instance = singleton.AddComponent<T>();
                    DontDestroyOnLoad(singleton);
                }
            }
            return _instance;
        }
    }
}
