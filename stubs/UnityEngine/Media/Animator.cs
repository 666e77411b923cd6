// Stand-in for the Unity engine: the Animator component (Mecanim) and AnimatorStateInfo, holding parameters and the current state; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int hash;
		internal float normalized;

		public int fullPathHash { get { return hash; } }
		public float normalizedTime { get { return normalized; } }
	}

	/// <summary>
	/// There is no controller graph: the current state is whatever Play last set (hash 0 at the
	/// start), and its normalized time stays where Play put it. Parameters are only stored.
	/// </summary>
	public class Animator : Behaviour
	{
		struct BoolParameter { public string name; public bool value; }

		List<BoolParameter> bools = new List<BoolParameter>();
		int stateHash;
		float stateTime;

		public Animator() { }

		public bool isInitialized { get { return isActiveAndEnabled; } }

		public void SetBool(string name, bool value)
		{
			for (int i = 0; i < bools.Count; i++)
				if (bools[i].name == name) { bools[i] = new BoolParameter { name = name, value = value }; return; }
			bools.Add(new BoolParameter { name = name, value = value });
		}

		public bool GetBool(string name)
		{
			foreach (BoolParameter p in bools) if (p.name == name) return p.value;
			return false;
		}

		/// <summary>Jumps to the state; a negative normalizedTime keeps the current time.</summary>
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			stateHash = stateNameHash;
			if (!float.IsNegativeInfinity(normalizedTime) && normalizedTime >= 0f) stateTime = normalizedTime;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { hash = stateHash, normalized = stateTime };
		}
	}
}
