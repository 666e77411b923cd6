/*
 * Base tween class that keeps the start time, while each subclass maps elapsed seconds onto its
 * target in MoveTo. Call Start or Reset before MoveNext. MoveNext measures elapsed time from that
 * start on the clock chosen by timeMode and returns false once the tween is over.
 */
using UnityEngine;

namespace AnimationContainers {
	public abstract class AnimationContainer {
		protected float startTime;
		protected float animationTime;
		protected Ease ease;
		protected Transform transform;
		public TimeMode timeMode;

		public abstract bool MoveTo(float elapsedTime);

		protected AnimationContainer(Transform transform, float animationTime, Ease ease) {
			this.transform = transform;
			this.animationTime = animationTime;
			this.ease = ease;
		}

		/// <summary>
		/// GameTime reads the scaled Time.time. Every other mode reads realtimeSinceStartup, which
		/// keeps counting even when the time scale is zero.
		/// </summary>
		protected float CurrentTime {
			get {
				switch (this.timeMode) {
				case TimeMode.GameTime:
					return Time.time;
				default:
					return Time.realtimeSinceStartup;
				}
			}
		}

		/// <summary>
		/// For example, with animationTime 2 and a start at 10: at 11 this passes 1 and returns
		/// true; at 12.5 it passes 2.5, snaps to the end value and returns false.
		/// </summary>
		public virtual bool MoveNext() {
			return MoveTo(CurrentTime - startTime);
		}

		public virtual void Start() {
			this.startTime = CurrentTime;
		}

		/// <summary>
		/// The return value of MoveTo(0f) is ignored; only the snap back to the start value matters
		/// here.
		/// </summary>
		public virtual void Reset() {
			this.startTime = CurrentTime;
			MoveTo(0f);
		}

	}

	public class MoveAnimation : AnimationContainer {

		private Vector3 change;
		private Vector3 moveFrom;

		public MoveAnimation(Transform transform, Vector3 moveFrom, Vector3 moveTo, float animationTime, Ease ease) : base(transform, animationTime, ease) {
			this.change = moveTo - moveFrom;
			this.moveFrom = moveFrom;
		}

		public override bool MoveTo(float elapsedTime) {
			if (elapsedTime <= animationTime && elapsedTime >= 0) {
				transform.localPosition = Equations.ChangeVector(elapsedTime, moveFrom, change, animationTime, ease);
				return true;
			}
			else if (elapsedTime > animationTime) {
				transform.localPosition = moveFrom + change;
				return false;
			}
			transform.localPosition = moveFrom;
			return false;
		}
	}
}
