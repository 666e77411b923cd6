/*
 * Records and restores a Rigidbody's pose and velocities at a fixed interval through the
 * IntervalFrameRecorder base. Awake looks up the Rigidbody and runs the base setup only when
 * recording is enabled, and RecordFrame does nothing while the body is unset. InitObject sizes the
 * record buffer from the buffer length and interval. On playback, SetObjectState blends between
 * two neighbouring records.
 */
using UnityEngine;

public class RigidbodyStateRecorder : IntervalFrameRecorder<RigidbodyStateRecord>
{
    private Rigidbody rigBody;
    private RigidbodyState rigidbodyState;
    public override IObjectState ObjectState
    {
        get
        {
            return rigidbodyState;
        }
    }
    public override RigidbodyStateRecord[] Records
    {
        get
        {
            return rigidbodyState.records;
        }
    }
    protected override void Awake()
    {
        if (GameStateRecorder.Instance != null && GameStateRecorder.Instance.RecordingEnabled)
        {
            rigBody = GetComponent<Rigidbody>();
            base.Awake();
        }
    }
	public override void InitObject(float bufferLengthSeconds)
    {
        base.InitObject(bufferLengthSeconds);
        // The slot count rounds up so the buffer covers the whole length; e.g. 10 s at a 0.3 s
        // interval gives ceil(33.33) = 34 records.
        rigidbodyState = new RigidbodyState(Mathf.CeilToInt(BufferLengthSeconds / recordInterval)); 
    }
    public override void RecordFrame(float time)
    {
        if(rigBody != null)
        {
            base.RecordFrame(time);
        }
    }
    /// <summary>
    /// These are reused fields rather than locals; each SetObjectState call overwrites every
    /// component before use.
    /// </summary>
    private Quaternion bodyRotation;
    private Vector3 bodyPosition;

    private Quaternion bodyRotationNext;
    private Vector3 bodyPositionNext;
    protected override void SetObjectState(RigidbodyStateRecord thisFrame
        , RigidbodyStateRecord nextFrame, float interpolationProgress)
    {
        bodyRotation.x = thisFrame.bodyRotationX;
        bodyRotation.y = thisFrame.bodyRotationY;
        bodyRotation.z = thisFrame.bodyRotationZ;
        bodyRotation.w = thisFrame.bodyRotationW;

        bodyPosition.x = thisFrame.bodyPositionX;
        bodyPosition.y = thisFrame.bodyPositionY;
        bodyPosition.z = thisFrame.bodyPositionZ;

        // Without a next frame, the pose from thisFrame is applied as it is. Otherwise position
        // and rotation are lerped by interpolationProgress, so 0.5 lands halfway between the two
        // records.
        if (nextFrame != null)
        {
            bodyRotationNext.x = nextFrame.bodyRotationX;
            bodyRotationNext.y = nextFrame.bodyRotationY;
            bodyRotationNext.z = nextFrame.bodyRotationZ;
            bodyRotationNext.w = nextFrame.bodyRotationW;

            bodyPositionNext.x = nextFrame.bodyPositionX;
            bodyPositionNext.y = nextFrame.bodyPositionY;
            bodyPositionNext.z = nextFrame.bodyPositionZ;

            bodyPosition = Vector3.Lerp(bodyPosition, bodyPositionNext, interpolationProgress);
            bodyRotation = Quaternion.Lerp(bodyRotation, bodyRotationNext, interpolationProgress);
        }

        rigBody.transform.localPosition = bodyPosition;
        rigBody.transform.localRotation = bodyRotation;

        // Velocities come from thisFrame alone and are not interpolated.
        rigBody.GetComponent<Rigidbody>().velocity
            = new Vector3(thisFrame.velocityX, thisFrame.velocityY, thisFrame.velocityZ);
        rigBody.GetComponent<Rigidbody>().angularVelocity
            = new Vector3(thisFrame.angularVelocityX, thisFrame.angularVelocityY, thisFrame.angularVelocityZ);
    }
    protected override void SetRecordValue(float time, ref RigidbodyStateRecord record)
    {
        record.SetRecordValue(time, rigBody);
    } 
}
