using UnityEngine;

/// <summary>
/// The scene's one T: found and cached while it lives, made on a new GameObject where the scene has
/// none.
/// </summary>
public static class Singlet<T> where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = Object.FindObjectOfType<T>();

            if (instance == null)
                instance = new GameObject(typeof(T).Name).AddComponent<T>();

            return instance;
        }
    }
}
