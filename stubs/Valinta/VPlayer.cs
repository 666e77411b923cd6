// Stand-in for the Valinta music-streaming SDK: the VPlayer entry point (no streaming).
using UnityEngine;

namespace BRANODEX
{
	public static class VPlayer
	{
		public static void Initialize() { Debug.Log("VPlayer: music streaming not available"); }
	}
}
