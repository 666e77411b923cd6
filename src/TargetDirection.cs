/*
 * Each frame rolls the arrow by the target's bearing in camera space: Atan2(x, z) gives 0 straight
 * ahead and 90 directly to the right.
 */
using UnityEngine;

public class TargetDirection : MonoBehaviour {

	public GameObject arrow;
	public Transform target;
	public Camera cam;
	private Vector3 targetPos;
	private Vector3 screenMiddle;


	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


		Vector3 temp = cam.transform.InverseTransformPoint(target.position);

		float angle = Mathf.Atan2(temp.x,temp.z) * Mathf.Rad2Deg;

		arrow.transform.localRotation = Quaternion.Euler(0,0,angle);


	}
}
