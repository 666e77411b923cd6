/*
 * Empty generic MonoBehaviour base; T must be a MonoBehaviour but is not used.
 */
using UnityEngine;

public class EditModeBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
}
