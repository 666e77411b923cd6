/*
 * In Start, also in edit mode, checks how TransformValue compares. It logs whether two instances
 * built from the same position, rotation and scale are equal to each other and to one built from
 * this transform. It also logs how a dictionary keyed on them behaves.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class TransformValueTest : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        TransformValue t1 = new TransformValue(Vector3.up * 10.345f, Quaternion.identity, Vector3.one);
        TransformValue t2 = new TransformValue(Vector3.up * 10.345f, Quaternion.identity, Vector3.one);
        TransformValue t3 = new TransformValue(this.transform);

        Debug.Log("v1 == v2" + (t1 == t2) + " v2 == v3 " + (t1 == t3));

        Dictionary<TransformValue, bool> dic = new Dictionary<TransformValue, bool>();
        dic[t1] = true;
        // Only t1 is inserted, so t2 is found only if TransformValue hashes and compares by value;
        // the default instance serves as an unrelated key.
        Debug.Log("dic has v1 " + dic.ContainsKey(t1) + " dic contains v2 " + dic.ContainsKey(t2) + " dic contains random " + dic.ContainsKey(new TransformValue()));

	}
}
