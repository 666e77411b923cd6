/*
 * Eases this object's rotation toward the wheel transform's world rotation each frame at
 * lerpSpeed, starting again from identity whenever the component is enabled.
 */
using UnityEngine;

public class BoatWheelCoursIndicator : MonoBehaviour
{
    public Transform wheelTrans;

    private Transform trans;
    public float lerpSpeed = 2f;

    void Awake()
    {
        this.trans = this.transform;
    }

    void OnEnable()
    {
        this.trans.rotation = Quaternion.identity;
    }

    void Update()
    {
        this.trans.rotation = Quaternion.Lerp(this.trans.rotation, this.wheelTrans.rotation, Time.deltaTime * this.lerpSpeed);
    }
}
