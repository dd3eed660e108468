using UnityEngine;

/// <summary>
/// The one component of type T, made on first use on a new GameObject (again after its scene is
/// unloaded).
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour, new () {
    static T instance;

    public static T Instance {
        get {
            if (instance == null)
                instance = new GameObject (typeof (T).Name).AddComponent<T> ();
            return instance;
        }
    }
}
