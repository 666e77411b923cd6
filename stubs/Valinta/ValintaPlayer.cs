// Stand-in for the Valinta music-streaming SDK for Unity: ValintaPlayer, the player component (no streaming).
using UnityEngine;

namespace ValintaMusicStreaming
{
    /// <summary>
    /// Player component. InitComponents, once ValintaApplicationID is set, gives the object the
    /// AudioSource the player would stream into and marks the player initialised.
    /// </summary>
    public class ValintaPlayer : MonoBehaviour
    {
        public string ValintaApplicationID;
        public AudioSource audioSource;
        public bool initialized;

        public void InitComponents()
        {
            if (string.IsNullOrEmpty(ValintaApplicationID))
            {
                Debug.LogWarning("ValintaPlayer: no ValintaApplicationID set; the player stays uninitialised.");
                return;
            }
            if (audioSource == null) audioSource = GetComponent<AudioSource>();
            if (audioSource == null) audioSource = gameObject.AddComponent<AudioSource>();
            initialized = true;
        }
    }
}
