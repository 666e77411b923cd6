using UnityEngine;

/// <summary>
/// <para>Let the child object keeps scaling as one the parent</para>
/// </summary>
public class IgnorParentScale : MonoBehaviour {

	Vector3 localScale;

	// Use this for initialization
	void Start () {	
		 
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Cancels only the parent's X scale; Y and Z stay at 1, so any parent scale there still
		// applies.
		if (transform.parent != null)
		{
			// Below 0.01 the inverse would blow up, so the child collapses to zero width instead.
			if (Mathf.Abs(transform.parent.localScale.x)>0.01f)
			  transform.localScale = new Vector3 (1/transform.parent.localScale.x, 1, 1);
			else
			  transform.localScale = new Vector3 (0, 1, 1);
		}
 
	}
}
