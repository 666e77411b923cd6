using UnityEngine;

/// <summary>
/// Spawns one copy of the frame prefab at size 2 on each axis.
/// </summary>
public class FrameTest : MonoBehaviour {

    public FrameVisual frame;

	// Use this for initialization
	void Start () 
    {
        FrameVisual f = (FrameVisual)Instantiate(frame);
        f.Size = Vector3.one * 2;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
