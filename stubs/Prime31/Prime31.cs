// Stand-in for Prime31 (Unity native-plugin toolkit): the manager base class and the Facebook result DTO bases.
using UnityEngine;

namespace Prime31
{
    /// <summary>Base of the native-plugin managers: a MonoBehaviour that receives the plugin's messages.</summary>
    public class AbstractManager : MonoBehaviour
    {
    }

    /// <summary>Base of the objects Facebook results are read into.</summary>
    public class FacebookBaseDTO
    {
    }

    /// <summary>Paging cursors of a Facebook result list.</summary>
    public class FacebookResultsPaging : FacebookBaseDTO
    {
        public string next;
        public string previous;
    }
}
