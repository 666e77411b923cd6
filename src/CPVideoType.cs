/*
 * Two ad kinds to show: interstitial, value 0, or video, 1.
 */
using UnityEngine;

public enum CPVideoType {
	interstitial, video
}
