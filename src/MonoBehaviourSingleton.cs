using UnityEngine;

/// <summary>
/// A behaviour with one instance in the scene, found when first asked for
/// </summary>
/// <typeparam name="T">The behaviour type</typeparam>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviourSingleton<T>
{
    private static T instance;

    /// <summary>
    /// The instance of the scene, searched for if it has not woken yet
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<T>();
            return instance;
        }
    }

    /// <summary>
    /// Registers the instance
    /// </summary>
    public virtual void Awake()
    {
        instance = this as T;
    }
}
