using UnityEngine;

/// <summary>
/// Instance is the scene's object of type T, made on first use when the scene has none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance;

    public static T Instance
    {
        get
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
}
