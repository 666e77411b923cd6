/*
 * Coroutine helpers that animate a Transform's local position, scale or rotation, an exSprite's
 * color, or a Mesh's vertex colors from a start value to an end value over a set duration. Every
 * method runs the same loop: record a start time, write the interpolated value, measure elapsed
 * time, yield one frame, and repeat while elapsed time is below the duration. After the loop it
 * writes the exact end value, so the last frame lands on the target. Overloads differ in three
 * ways: whether the start is read from the object or passed in, whether the curve is linear or
 * eased through Equations with an Ease, and whether time is scaled game time or real time. The
 * methods run only when started through a MonoBehaviour's StartCoroutine, and PingPongAnimation
 * chains them back and forth.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace AnimationContainers
{
	public static class Animator
	{

		/// <summary>
		/// Shared shape of the overloads that take a start value, an end value and a time, such as
		/// MoveTo, ScaleTo and RotateTo with two Vector3 values. PingPongAnimation uses it to run
		/// any of them with the endpoints swapped.
		/// </summary>
		public delegate IEnumerator AnimationDelegate(Transform transform, Vector3 valueFrom, Vector3 valueTo, float time);


		/// <summary>
		/// Linear move from the current local position. elapsedTime starts at 0, so the first pass
		/// writes the start position, and yield return 0 then waits one frame. The do-while runs
		/// the body at least once, even when waitTime is zero or negative. Example: with waitTime 2
		/// and 1 second elapsed, t is 0.5, halfway to the target. Elapsed time is sampled after
		/// each write, so the last interpolated frame can fall short of the target, which the
		/// assignment after the loop makes up.
		/// </summary>
		public static IEnumerator MoveTo(Transform transform, Vector3 position, float waitTime)
		{
			float startTime = Time.time;
			float elapsedTime = Time.time - startTime;
			Vector3 startPosition = transform.localPosition;
			do
			{
				transform.localPosition = Vector3.Lerp(startPosition, position, elapsedTime / waitTime);
				elapsedTime = (Time.time - startTime);
				yield return 0;
			} while (elapsedTime < waitTime);

			transform.localPosition = position;
		}

		/// <summary>
		/// Same steps as the previous overload, but it starts from the given position rather than
		/// the current one, so the object jumps to startPosition on the first frame. This overload
		/// matches AnimationDelegate.
		/// </summary>
		public static IEnumerator MoveTo(Transform transform, Vector3 startPosition, Vector3 position, float waitTime)
		{
			float startTime = Time.time;
			float elapsedTime = Time.time - startTime;
			do
			{
				transform.localPosition = Vector3.Lerp(startPosition, position, elapsedTime / waitTime);
				elapsedTime = (Time.time - startTime);
				yield return 0;
			} while (elapsedTime < waitTime);
			transform.localPosition = position;
		}

		/// <summary>
		/// Eased move. Each frame Equations.ChangeVector gets the elapsed time, the start position,
		/// the total change and the duration, so the ease shapes progress while change fixes the
		/// end. Example: moving from (0,0,0) to (4,2,0) gives a change of (4,2,0).
		/// </summary>
		public static IEnumerator MoveTo(Transform transform, Vector3 position, float waitTime, Ease ease)
		{
			float startTime = Time.time;
			float elapsedTime = Time.time - startTime;
			Vector3 startPosition = transform.localPosition;
			Vector3 change = position - startPosition;
			do
			{
				transform.localPosition = Equations.ChangeVector(elapsedTime, startPosition, change, waitTime, ease);
				elapsedTime = Time.time - startTime;
				yield return 0;
			} while (elapsedTime < waitTime);

			transform.localPosition = position;
		}

		/// <summary>
		/// Eased move between explicit endpoints on scaled time.
		/// </summary>
		public static IEnumerator MoveTo(Transform transform, Vector3 startPosition, Vector3 position, float waitTime, Ease ease)
		{
			float startTime = Time.time;
			float elapsedTime = Time.time - startTime;
			Vector3 change = position - startPosition;
			do
			{
				transform.localPosition = Equations.ChangeVector(elapsedTime, startPosition, change, waitTime, ease);
				elapsedTime = Time.time - startTime;
				yield return 0;
			} while (elapsedTime < waitTime);

			transform.localPosition = position;
		}

		/// <summary>
		/// Uses Time.realtimeSinceStartup instead of Time.time, so the move keeps advancing when
		/// Time.timeScale is 0, for example during a pause.
		/// </summary>
		public static IEnumerator MoveToRealTime(Transform transform, Vector3 destinationPosition, float animationTime)
		{
			float elapsedTime = 0f;
			float startTime = Time.realtimeSinceStartup;
			Vector3 startPosition = transform.localPosition;
			do
			{
				transform.localPosition = Vector3.Lerp(startPosition, destinationPosition, elapsedTime / animationTime);
				elapsedTime = (Time.realtimeSinceStartup - startTime);
				yield return 0;
			} while (elapsedTime < animationTime);

			transform.localPosition = destinationPosition;
		}

		/// <summary>
		/// Real-time eased move from the current local position.
		/// </summary>
		public static IEnumerator MoveToRealTime(Transform transform, Vector3 destinationPosition, float animationTime, Ease ease)
		{
			float elapsedTime = 0f;
			float startTime = Time.realtimeSinceStartup;
			Vector3 startPosition = transform.localPosition;
			Vector3 change = destinationPosition - startPosition;
			
			do
			{
				transform.localPosition = Equations.ChangeVector(elapsedTime, startPosition, change, animationTime, ease);
				elapsedTime = (Time.realtimeSinceStartup - startTime);
				yield return 0;
			} while (elapsedTime < animationTime);

			transform.localPosition = destinationPosition;
		}


		/// <summary>
		/// Real-time eased move between given endpoints rather than from the current position.
		/// </summary>
		public static IEnumerator MoveRealTime(Transform transform, Vector3 moveFrom, Vector3 moveTo, float animationTime, Ease ease)
		{
			float elapsedTime = 0f;
			float startTime = Time.realtimeSinceStartup;
			Vector3 change = moveTo - moveFrom;
			do
			{
				transform.localPosition = Equations.ChangeVector(elapsedTime, moveFrom, change, animationTime, ease);
				elapsedTime = (Time.realtimeSinceStartup - startTime);
				yield return 0;
			} while (elapsedTime < animationTime);

			transform.localPosition = moveTo;
		}

		/// <summary>
		/// The scale overloads mirror the MoveTo ones step for step but write localScale. This one
		/// interpolates linearly from the current scale on scaled time.
		/// </summary>
		public static IEnumerator ScaleTo(Transform transform, Vector3 scale, float animationTime)
		{
			float startTime = Time.time;
			float elapsedTime = Time.time - startTime;
			Vector3 startScale = transform.localScale;
			do
			{
				transform.localScale = Vector3.Lerp(startScale, scale, elapsedTime / animationTime);
				elapsedTime = Time.time - startTime;
				yield return 0;
			} while (elapsedTime < animationTime);
			transform.localScale = scale;
		}

		/// <summary>
		/// Linear scale change from a given start scale, which is applied on the first frame.
		/// </summary>
		public static IEnumerator ScaleTo(Transform transform, Vector3 startScale, Vector3 scale, float animationTime)
		{
			float startTime = Time.time;
			float elapsedTime = Time.time - startTime;
			do
			{
				transform.localScale = Vector3.Lerp(startScale, scale, elapsedTime / animationTime);
				elapsedTime = Time.time - startTime;
				yield return 0;
			} while (elapsedTime < animationTime);
			transform.localScale = scale;
		}

		/// <summary>
		/// Eased scale change from the current scale on scaled time.
		/// </summary>
		public static IEnumerator ScaleTo(Transform transform, Vector3 scale, float animationTime, Ease ease)
		{
			float startTime = Time.time;
			float elapsedTime = Time.time - startTime;
			Vector3 startScale = transform.localScale;
			Vector3 change = scale - startScale;

			do
			{
				transform.localScale = Equations.ChangeVector(elapsedTime, startScale, change, animationTime, ease);
				elapsedTime = Time.time - startTime;
				yield return 0;
			} while (elapsedTime < animationTime);

			transform.localScale = scale;
		}

		/// <summary>
		/// Linear scale change on real time, so it also runs while timeScale is 0.
		/// </summary>
		public static IEnumerator ScaleToRealTime(Transform transform, Vector3 scale, float animationTime)
		{
			float startTime = Time.realtimeSinceStartup;
			float elapsedTime = 0f;
			Vector3 startScale = transform.localScale;
			do
			{
				transform.localScale = Vector3.Lerp(startScale, scale, elapsedTime / animationTime);
				elapsedTime = Time.realtimeSinceStartup - startTime;
				yield return 0;
			} while (elapsedTime < animationTime);
			transform.localScale = scale;
		}

		public static IEnumerator ScaleToRealTime(Transform transform, Vector3 scale, float animationTime, Ease ease)
		{
			float startTime = Time.realtimeSinceStartup;
			float elapsedTime = 0f;
			Vector3 startScale = transform.localScale;
			Vector3 change = scale - startScale;
			do
			{
				transform.localScale = Equations.ChangeVector(elapsedTime, startScale, change, animationTime, ease);
				elapsedTime = Time.realtimeSinceStartup - startTime;
				yield return 0;
			} while (elapsedTime < animationTime);
			transform.localScale = scale;
		}

		/// <summary>
		/// Real-time eased scale change between explicit endpoints.
		/// </summary>
		public static IEnumerator ScaleRealTime(Transform transform, Vector3 scaleFrom, Vector3 scaleTo, float animationTime, Ease ease)
		{
			float startTime = Time.realtimeSinceStartup;
			float elapsedTime = 0f;
			Vector3 change = scaleTo - scaleFrom;

			do
			{
				transform.localScale = Equations.ChangeVector(elapsedTime, scaleFrom, change, animationTime, ease);
				elapsedTime = (Time.realtimeSinceStartup - startTime);
				yield return 0;
			} while (elapsedTime < animationTime);
			transform.localScale = scaleTo;
		}

		/// <summary>
		/// Linear rotation through Quaternion.Lerp, from the current local rotation to the Euler
		/// target. This interpolates between orientations rather than angle by angle.
		/// </summary>
		public static IEnumerator RotateTo(Transform transform, Vector3 rotation, float animationTime)
		{
			float startTime = Time.time;
			float elapsedTime = Time.time - startTime;

			Quaternion targetRotation = Quaternion.Euler(rotation);
			Quaternion startRotation = transform.localRotation;
			do
			{
				transform.localRotation = Quaternion.Lerp(startRotation, targetRotation, elapsedTime / animationTime);
				elapsedTime = (Time.time - startTime);
				yield return 0;
			} while (elapsedTime < animationTime);

			transform.localRotation = targetRotation;
		}

		/// <summary>
		/// Sets the start rotation at once, before the first yield, then interpolates as the
		/// previous overload does.
		/// </summary>
		public static IEnumerator RotateTo(Transform transform, Vector3 startRotation, Vector3 rotation, float animationTime)
		{
			float startTime = Time.time;
			float elapsedTime = Time.time - startTime;

			Quaternion targetRotation = Quaternion.Euler(rotation);
			Quaternion startRotationQuaternion = Quaternion.Euler(startRotation);
			transform.localRotation = startRotationQuaternion;
			do
			{
				transform.localRotation = Quaternion.Lerp(startRotationQuaternion, targetRotation, elapsedTime / animationTime);
				elapsedTime = (Time.time - startTime);
				yield return 0;
			} while (elapsedTime < animationTime);

			transform.localRotation = targetRotation;
		}

		/// <summary>
		/// Eased rotation interpolates the Euler angles as plain numbers and converts them each
		/// frame. Because eulerAngles reads back values from 0 to 360, the path depends on how the
		/// target is written. Example: from a current 350 degrees to a target of 10, change is
		/// -340, so the object turns 340 degrees. A target of 370 would give a 20 degree turn
		/// instead.
		/// </summary>
		public static IEnumerator RotateTo(Transform transform, Vector3 rotation, float animationTime, Ease ease)
		{
			float startTime = Time.time;
			float elapsedTime = Time.time - startTime;

			Vector3 startRotation = transform.localRotation.eulerAngles;
			Vector3 change = rotation - startRotation;
			do
			{
				transform.localRotation = Quaternion.Euler(Equations.ChangeVector(elapsedTime, startRotation, change, animationTime, ease));
				elapsedTime = (Time.time - startTime);
				yield return 0;
			} while (elapsedTime < animationTime);

			transform.localRotation = Quaternion.Euler(rotation);
		}

		/// <summary>
		/// Eased Euler-angle rotation from a given start, applied immediately, on scaled time.
		/// </summary>
		public static IEnumerator RotateTo(Transform transform, Vector3 startRotation, Vector3 rotation, float animationTime, Ease ease)
		{
			float startTime = Time.time;
			float elapsedTime = Time.time - startTime;

			Vector3 change = rotation - startRotation;
			transform.localRotation = Quaternion.Euler(startRotation);
			do
			{
				transform.localRotation = Quaternion.Euler(Equations.ChangeVector(elapsedTime, startRotation, change, animationTime, ease));
				elapsedTime = (Time.time - startTime);
				yield return 0;
			} while (elapsedTime < animationTime);

			transform.localRotation = Quaternion.Euler(rotation);
		}

		/// <summary>
		/// Real-time version of the eased Euler-angle rotation between explicit endpoints.
		/// </summary>
		public static IEnumerator RotateRealTime(Transform transform, Vector3 rotateFrom, Vector3 rotateTo, float animationTime, Ease ease)
		{
			float startTime = Time.realtimeSinceStartup;
			float elapsedTime = (Time.realtimeSinceStartup - startTime);

			Vector3 change = rotateTo - rotateFrom;
			transform.localRotation = Quaternion.Euler(rotateFrom);

			do
			{
				transform.localRotation = Quaternion.Euler(Equations.ChangeVector(elapsedTime, rotateFrom, change, animationTime, ease));
				elapsedTime = (Time.realtimeSinceStartup - startTime);
				yield return 0;
			} while (elapsedTime < animationTime);

			transform.localRotation = Quaternion.Euler(rotateTo);
		}


		/// <summary>
		/// Each frame lerps from the sprite's current color rather than a fixed start, so every
		/// step closes a fraction of the remaining gap and the fade is not linear in time. Example:
		/// halfway through, t is 0.5, so that frame halves whatever gap is left. It runs on real
		/// time, and the line after the loop snaps to the target.
		/// </summary>
		public static IEnumerator LerpExSpriteToColor(exSprite sprite, Color color, float animationTime)
		{
			float startTime = Time.realtimeSinceStartup;
			float elapsedTime = 0f;
			do
			{
				sprite.color = Color.Lerp(sprite.color, color, elapsedTime / animationTime);
				elapsedTime = Time.realtimeSinceStartup - startTime;
				yield return 0;
			} while (elapsedTime < animationTime);
			sprite.color = color;
		}

		/// <summary>
		/// Same steps as LerpExSpriteToColor, reading and writing the sprite's color.
		/// </summary>
		public static IEnumerator LerpMeshColorRealTime(exSprite sprite, Color color, float animationTime)
		{
			float startTime = Time.realtimeSinceStartup;
			float elapsedTime = 0f;
			do
			{
				sprite.color = Color.Lerp(sprite.color, color, elapsedTime / animationTime);
				elapsedTime = Time.realtimeSinceStartup - startTime;
				yield return 0;
			} while (elapsedTime < animationTime);
			sprite.color = color;
		}

		/// <summary>
		/// Linear real-time fade between two fixed colors.
		/// </summary>
		public static IEnumerator LerpExSpriteColorRealTime(exSprite sprite, Color colorFrom, Color colorTo, float animationTime)
		{
			float startTime = Time.realtimeSinceStartup;
			float elapsedTime = 0f;
			do
			{
				sprite.color = Color.Lerp(colorFrom, colorTo, elapsedTime / animationTime);
				elapsedTime = Time.realtimeSinceStartup - startTime;
				yield return 0;
			} while (elapsedTime < animationTime);
			sprite.color = colorTo;
		}

		/// <summary>
		/// Eased color fade. change is the per-channel difference, alpha included: fading from
		/// (1,1,1,1) to (1,1,1,0) gives (0,0,0,-1).
		/// </summary>
		public static IEnumerator LerpExSpriteColorRealTime(exSprite sprite, Color colorFrom, Color colorTo, float animationTime, Ease ease)
		{
			float startTime = Time.realtimeSinceStartup;
			float elapsedTime = 0f;
			Color change = colorTo - colorFrom;
			do
			{
				sprite.color = Equations.ChangeColor(elapsedTime, colorFrom, change, animationTime, ease);
				elapsedTime = Time.realtimeSinceStartup - startTime;
				yield return 0;
			} while (elapsedTime < animationTime);
			sprite.color = colorTo;
		}

		/// <summary>
		/// Each frame passes one interpolated color to ParkingGame.Util.SetMeshColors, then passes
		/// the exact target color once the loop ends.
		/// </summary>
		public static IEnumerator LerpMeshColorRealTime(Mesh mesh, Color colorFrom, Color colorTo, float animationTime)
		{
			float startTime = Time.realtimeSinceStartup;
			float elapsedTime = 0f;
			do
			{
				Color color = Color.Lerp(colorFrom, colorTo, elapsedTime / animationTime);
				ParkingGame.Util.SetMeshColors(mesh, color);
				elapsedTime = Time.realtimeSinceStartup - startTime;
				yield return 0;
			} while (elapsedTime < animationTime);

			ParkingGame.Util.SetMeshColors(mesh, colorTo);
		}

		/// <summary>
		/// Runs the given animation forever between two values, waiting for each run to finish
		/// before reversing. caller hosts the nested coroutines, so stopping or destroying it ends
		/// the cycle. The first run goes from targetValue2 to targetValue1.
		/// </summary>
		public static IEnumerator PingPongAnimation(AnimationDelegate animation, Transform transform,
			Vector3 targetValue1, Vector3 targetValue2, float time, MonoBehaviour caller)
		{
			Vector3 valueTo = targetValue1;
			Vector3 valueFrom = targetValue2;
			for (; ; )
			{
				yield return caller.StartCoroutine(animation(transform, valueFrom, valueTo, time));
				// Picks the next direction from the endpoint just reached; valueTo and valueFrom
				// always swap together.
				if (valueTo == targetValue1)
				{
					valueTo = targetValue2;
					valueFrom = targetValue1;
				}
				else
				{
					valueTo = targetValue1;
					valueFrom = targetValue2;
				}
			}
		}
	}
}
