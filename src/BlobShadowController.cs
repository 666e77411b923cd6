/*
 * Each frame puts this object 10 units above its parent, facing straight down, with its top
 * opposite the parent's forward.
 */
using UnityEngine;

public class BlobShadowController : MonoBehaviour
{
    private Transform mTranform;
 
    private void Start()
    {
        mTranform = transform;
    }
 
    private void Update()
    {
        mTranform.position = mTranform.parent.position + Vector3.up * 10;
        mTranform.rotation=Quaternion.LookRotation(-Vector3.up, -mTranform.parent.forward);
    }
}
