/*
 * Holds ghost-record settings that run in edit mode: a save flag, a text asset, a records table
 * and level, vehicle and mode choices.
 */
using UnityEngine;

namespace CyroRex {
	[ExecuteInEditMode]
	public class GhostDataHelper : MonoBehaviour {
		public bool save;
		public TextAsset asset;
		public GhostRecordsTable container;
		public int level;
		public VehicleType vehicle;
		public GameMode gameMode;
	}
}
