/*
 * Serializable touch states; Disabled is -1, so Idle begins the implicit count at 0.
 */
using System;

[Serializable]
public enum FingerState
{
	Disabled = -1,
	Idle,
	FingerDown,
	Ended,
	FingerMove,
	Canceled
}
