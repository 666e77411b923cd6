/*
 * Copies the attached Renderer's world bounds into a public field every frame, editor included.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MeshSizeDisplay : MonoBehaviour {

	public Bounds rendererBounds;

	private void Start(){
		rendererBounds = GetComponent<Renderer> ().bounds;
	}

	void Update () {
		rendererBounds = GetComponent<Renderer> ().bounds;
	}

}
