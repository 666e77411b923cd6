/*
 * A component whose Start method does nothing.
 */
using UnityEngine;

public class DestroyOnNotDebug : MonoBehaviour
{
	void Start ()
	{
	}
}
