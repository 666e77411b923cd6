/*
 * Defines a serializable animation snapshot (a flag paired with a time) with value equality, and a
 * state object that holds a change tracker of such snapshots for recording.
 */
using System;

namespace GameStateRecording
{
	/// <summary>
	/// States of a chain of Animations
	/// </summary>
	[Serializable]
	public struct AnimState
	{
		public bool animStat;
		public float time;

		public static bool operator == (AnimState a, AnimState b)
		{
			// Floats are compared exactly, so two times that differ only by rounding make the
			// states unequal.
			return (a.animStat == b.animStat) && (a.time == b.time);
		}

		public static bool operator != (AnimState a, AnimState b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			if (o is AnimState)
				return this == (AnimState)o;
			else
				return false;
		}

		public override int GetHashCode ()
		{            
			// Combines the two field hashes with a multiply-add pattern over the same fields that
			// == compares.
			int hash = 17;
			hash = hash * 23 + animStat.GetHashCode();
			hash = hash * 23 + time.GetHashCode();
			return hash;
		}
	}

	/// <summary>
	/// Animation state.
	/// </summary>
	[Serializable]
	public class AnimationState : IObjectState
	{
		public ValueChangeTracker<AnimState> list;
		/// <summary>
		/// Initializes a new instance of the <see cref="GameStateRecording.AnimationState"/> class.
		/// </summary>
		public AnimationState ()
		{
			list = new ValueChangeTracker<AnimState>();
		}
	}
}
