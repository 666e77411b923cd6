using UnityEngine;

/// <summary>
/// Generic class for creating and accessing a mono behaviour singleton.
/// Derive from this class to instantly have a component which will be added to the GameObject when it is first accessed
/// </summary>
/// <typeparam name="TSelfType">The derived type</typeparam>
public class MonoBehaviourSingleton<TSelfType> : MonoBehaviour where TSelfType : MonoBehaviour
{
    // The instance of the singleton component
    static TSelfType m_Instance = null;

    /// <summary>
    /// Gets the Instance of the object. The Singleton object is created if it doesn't already exist.
    /// </summary>
    public static TSelfType Instance
    {
        get
        {
            // After the first creation the flag stops any re-search, so a destroyed instance stays
            // null instead of being recreated.
            if ((m_Instance == null) && (wasInitialized == false))
            {
                // If no instance exists then find in the scene
                m_Instance = (TSelfType)FindObjectOfType(typeof(TSelfType));

                // If none is found when make one
                if (m_Instance == null)
                {
                    // The new GameObject is named after the derived type to make it identifiable.
                    m_Instance = new GameObject(typeof(TSelfType).Name).AddComponent<TSelfType>();                    
                }

                // Make sure the instance doesn't get destroyed
                DontDestroyOnLoad(m_Instance.gameObject);
                // Set only after DontDestroyOnLoad so the found or created instance survives scene
                // loads before being marked done.
                wasInitialized = true;
            }

            return m_Instance;
        }
    }

    /// <summary>
    /// State flag for whether the instance was initialized
    /// or not.
    /// </summary>
    private static bool wasInitialized = false;
}
