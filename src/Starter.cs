/*
 * A GUI button flips the static engine flag, which any code can read through Starter.engine.
 */
using UnityEngine;

public class Starter : MonoBehaviour {
    public static bool engine;

	// Use this for initialization
	void Start () {
	
	}
    void OnGUI()
    {
        if (GUILayout.Button("ENGINE"))
        {
            engine = !engine;
        }
    }
	
}
