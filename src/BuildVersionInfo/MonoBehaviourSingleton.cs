/*
 * A generic singleton base for components. Instance returns the registered copy; failing that, one
 * found in the scene; failing that, a new GameObject named after the type, carrying a new
 * component.
 */
using UnityEngine;

namespace BuildVersionInfo
{
    public class MonoBehaviourSingleton<TSelfType> : MonoBehaviour where TSelfType : MonoBehaviour
    {
        private static TSelfType m_Instance;
        public static TSelfType Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = (TSelfType)FindObjectOfType(typeof(TSelfType));
                    if (m_Instance == null)
                        m_Instance = (new GameObject(typeof(TSelfType).Name)).AddComponent<TSelfType>();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// The first instance to wake registers itself and survives scene loads, and later
        /// instances leave that registration unchanged.
        /// </summary>
        protected virtual void Awake()
        {
            if (m_Instance == null)
            {
                m_Instance = GetComponent<TSelfType>();
                DontDestroyOnLoad(this.gameObject);
            }
        }

        public void Init()
        {
        }
    }

}
