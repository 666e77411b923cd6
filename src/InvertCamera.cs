using UnityEngine;

#if true

public class InvertCamera : MonoBehaviour {
	private Camera _camera;
	public bool invert = false;

	// Use this for initialization
	void Start () {
		_camera = GetComponent<Camera>();
	}

	public void Invert()
	{
		if (_camera != null)
		{
			invert = !invert;
		 
			Matrix4x4 matrix = _camera.projectionMatrix;
			matrix *= Matrix4x4.Scale(new Vector3(-1,1,1));
			_camera.projectionMatrix = matrix;	 
		}	 
	}


	void OnPreRender ()
	{
		if(!invert || _camera == null || !_camera.enabled)
			return;
		GL.invertCulling = true;
	}
	
	void OnPostRender ()
	{
		if(!_camera.enabled)
			return;
		GL.invertCulling = false;
	}
}

#endif
