// Stand-in for the Unity engine: UnityEngine.Rendering (the namespace a game file imports; none of its members is used).
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}
