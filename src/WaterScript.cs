/*
 * Scrolls the shared material's main texture offset each physics step, so every renderer using
 * that material scrolls together.
 */
using UnityEngine;

public class WaterScript : MonoBehaviour
{
    private Material m1;

    public Vector2 deltaOffset = new Vector2(0.0005f, -0.0005f);

    private Vector2 offsetTmp;

    private Vector2 targetDeltaOffset;

    private void Awake()
    {
        this.m1 = GetComponent<Renderer>().sharedMaterial;
        this.offsetTmp = Vector2.zero;
        this.targetDeltaOffset = this.deltaOffset;
    }

    private void FixedUpdate()
    {
        this.m1.mainTextureOffset = this.offsetTmp;
        this.offsetTmp += this.deltaOffset;
        this.deltaOffset = Vector2.Lerp(this.deltaOffset, this.targetDeltaOffset, Time.deltaTime);
        // Once the step gets close to its target, the target's x flips sign, so the horizontal
        // drift swings back and forth. Both start equal, so the first tick flips it.
        if (Vector2.Distance(this.deltaOffset, this.targetDeltaOffset) < 0.00001f)
        {
            this.targetDeltaOffset.x = -this.targetDeltaOffset.x;
        }
    }
}
