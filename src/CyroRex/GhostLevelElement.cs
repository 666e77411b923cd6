/*
 * Adds four ghost settings to a level element and carries them through the shared
 * elementParameters dictionary. Loading copies each value out by key with a cast, and saving
 * writes each back under the same key.
 */
using ParkingGame.Levels;

namespace CyroRex {
	public class GhostLevelElement : LevelElement {
		public string ghostAssetToLoad;
		public bool loadGhostFileFromResources;
		public bool recordGhostData;
		public float delayStart;

		protected override void ElementParametersLoaded() {
			base.ElementParametersLoaded();

			// Each cast throws if the stored value has another type, so these keys must match the
			// ones written in ElementParametersSaving.
			ghostAssetToLoad = (string) elementParameters["ghostAssetToLoad"];
			recordGhostData = (bool) elementParameters["recordGhostData"];
			loadGhostFileFromResources = (bool) elementParameters["loadGhostFileFromResources"];
			// Unboxing needs a stored float exactly; a boxed double or int would throw.
			delayStart = (float) elementParameters["delayStart"];
		}

		protected override void ElementParametersSaving() {
			base.ElementParametersSaving();

			// Creates the dictionary on first save so the writes below have a target.
			if (elementParameters == null) elementParameters = new System.Collections.Generic.Dictionary<object, object>();

			elementParameters["ghostAssetToLoad"] = ghostAssetToLoad;
			elementParameters["recordGhostData"] = recordGhostData;
			elementParameters["loadGhostFileFromResources"] = loadGhostFileFromResources;
			elementParameters["delayStart"] = delayStart;
		}
	}
}
