using UnityEngine;

/// <summary>
/// Base of the scene managers: Get returns the scene's object of type T, made on first use when
/// the scene has none.
/// </summary>
public class Manager<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Get()
    {
        return Singleton<T>.Instance;
    }
}
