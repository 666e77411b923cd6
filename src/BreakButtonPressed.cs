/*
 * Break button callback signature that receives a touchDown flag on each call.
 */
using UnityEngine;
 public delegate void BreakButtonPressed(bool touchDown);
