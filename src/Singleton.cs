/*
 * A generic MonoBehaviour singleton. The first Awake claims the static instance, and later copies
 * destroy their own game object. Instance falls back to searching the scene. In Singleton mode the
 * instance survives scene loads; Static mode does not.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Object
{
    public enum Type { Singleton, Static }
    [SerializeField]
    protected Type m_Type = Type.Singleton;
    /// <summary>
    /// This is shared by all objects of one T and holds the mode from the latest Awake. It defaults
    /// to Singleton before any Awake runs.
    /// </summary>
    protected static Type m_TypeRef;
    protected static T m_Instance;
    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
                if (m_TypeRef == Type.Singleton)
                    DontDestroyOnLoad(m_Instance);
            }
            return m_Instance;
        }
    }
    public virtual void Awake()
    {
        m_TypeRef = m_Type;
        if (m_Instance == null)
        {
            m_Instance = this as T;
            if (m_TypeRef == Type.Singleton)
                DontDestroyOnLoad(this);
        }
        else if (this != m_Instance)
            Destroy(gameObject);
    }
    public virtual void OnDestroy()
    {
        // Only the registered instance clears the slot, so a destroyed duplicate leaves the live
        // one in place.
        if (m_Instance == this)
            m_Instance = null;
    }
}
