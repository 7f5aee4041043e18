using UnityEngine;

/// <summary>
/// Base for a component that the scene holds once: Instance is the scene's T, looked up the first time
/// it is asked for and again after that one is gone.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static T instance;

    public static T Instance {
        get {
            if (instance == null)
                instance = FindObjectOfType<T>();
            return instance;
        }
    }
}
