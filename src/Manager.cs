using UnityEngine;

/// <summary>
/// Base of the scene managers: Get returns the scene's object of type T, made on first use when
/// the scene has none.
/// </summary>
public class Manager<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance;

    public static T Get()
    {
        if (m_instance == null)
        {
            m_instance = FindObjectOfType<T>();
            if (m_instance == null)
                m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
        }
        return m_instance;
    }
}
