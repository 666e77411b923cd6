/*
 * Records a transform's local position and rotation into a fixed-size buffer at a set interval,
 * and plays them back by writing interpolated values onto the transform. MovingObjectState owns
 * the record array, which InitObject sizes from the buffer length and recordInterval, and the
 * recorder exposes it through ObjectState and Records. Setup waits until
 * GameStateRecorder.Instance exists, and runs the base Awake only when recording is enabled.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MovingObjectState : IObjectState {
   

    public MovingObjectStateRecord[] records;

    public MovingObjectState(int recordsBufferSize) {
        records = new MovingObjectStateRecord[recordsBufferSize];
        // Every slot gets an object up front, so no entry starts null.
        for (int i = 0; i < recordsBufferSize; ++i) {
			records[i] = new MovingObjectStateRecord();
        }
    }
}



public class MovingObjectStateRecorder : IntervalFrameRecorder<MovingObjectStateRecord> {
    MovingObjectState movingObjectState;

	Transform trans;
	Quaternion bodyRotation;
	Vector3 bodyPosition;
    Quaternion bodyRotationNext;
	Vector3 bodyPositionNext;

    public override IObjectState ObjectState {
        get {
            return movingObjectState;
        }
    }
    public override MovingObjectStateRecord[] Records {
        get {
            return movingObjectState.records;
        }
    }

	protected override void Awake() {
		StartCoroutine("WaitForGameManager");
	}

	IEnumerator WaitForGameManager() {
        while (GameStateRecorder.Instance == null) {
			// Polls once per frame until the singleton exists.
			yield return new WaitForEndOfFrame();
		}
		GameManager_Instance_LevelLoaded();
	}
	void GameManager_Instance_LevelLoaded() {
		if (GameStateRecorder.Instance != null && GameStateRecorder.Instance.RecordingEnabled) {
			trans = GetComponent<Transform>();
			base.Awake();
		}

	}

	public override void InitObject(float bufferLengthSeconds) {
		base.InitObject(bufferLengthSeconds);

		// For example, 10 seconds at a 0.3 interval gives CeilToInt(33.33), which is 34 records.
		movingObjectState = new MovingObjectState(Mathf.CeilToInt(BufferLengthSeconds / recordInterval));
	}
	public override void RecordFrame (float time) {
		// trans stays null when recording was disabled at setup, so frames are skipped.
		if (trans != null) {
			base.RecordFrame (time);
		}
	}

    protected override void SetObjectState(MovingObjectStateRecord record, MovingObjectStateRecord recordNext, float interpolationProgress) {
		bodyRotation.x = record.bodyRotationX;
		bodyRotation.y = record.bodyRotationY;
		bodyRotation.z = record.bodyRotationZ;
		bodyRotation.w = record.bodyRotationW;

		bodyPosition.x = record.bodyPositionX;
		bodyPosition.y = record.bodyPositionY;
		bodyPosition.z = record.bodyPositionZ;

		// Without a next record, the stored values are applied unchanged. Otherwise they are
		// blended, so a progress of 0.25 moves a quarter of the way to the next record.
		if (recordNext != null) {
			bodyRotationNext.x = recordNext.bodyRotationX;
			bodyRotationNext.y = recordNext.bodyRotationY;
			bodyRotationNext.z = recordNext.bodyRotationZ;
			bodyRotationNext.w = recordNext.bodyRotationW;

			bodyPositionNext.x = recordNext.bodyPositionX;
			bodyPositionNext.y = recordNext.bodyPositionY;
			bodyPositionNext.z = recordNext.bodyPositionZ;

			bodyPosition = Vector3.Lerp(bodyPosition, bodyPositionNext, interpolationProgress);
			bodyRotation = Quaternion.Lerp(bodyRotation, bodyRotationNext, interpolationProgress);
		}
		trans.transform.localPosition = bodyPosition;
		trans.transform.localRotation = bodyRotation;
	}



    protected override void SetRecordValue(float time, ref MovingObjectStateRecord record)
    {
        record.SetRecordValue(time, trans);
    }
}
