/*
 * Six banner anchors, three along the bottom, then three up top.
 */
using UnityEngine;

public enum BannerPosition {
	bottom_left, bottom_center, bottom_right,
	up_left, up_center, up_right
}
