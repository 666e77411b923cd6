/*
 * Holds one lazily created registry of LevelElement and NestedLevelElement objects in two lists,
 * with registration that skips duplicates; NestedLevelElement joins in Awake and leaves in
 * OnDestroy. It destroys scenery or all level elements, and reports overlapping or co-located
 * elements.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.Levels {
	public class LevelElementManager  {
		private List<LevelElement> elements;
		private List<NestedLevelElement> sceneryElements;

		private static LevelElementManager instance;
		private LevelElementManager() {
			elements = new List<LevelElement> ();
			sceneryElements = new List<NestedLevelElement> ();
		}

		public static LevelElementManager Instance{
			get {
				if(instance == null){
					instance = new LevelElementManager();
				}

				return instance;
			}
		}

		public List<LevelElement> Elements{ get{ return elements; } }

		public void RegisterClient (LevelElement element) {
			if (!elements.Contains (element)) {
				elements.Add (element);
			}
		}

		public void RemoveClient (LevelElement element) {
			elements.Remove (element);
		}

		public void RegisterClient (NestedLevelElement element) {
			if (!sceneryElements.Contains (element)) {
				sceneryElements.Add (element);
			}
		}

		public void RemoveClient (NestedLevelElement element) {
			sceneryElements.Remove (element);
		}

		public void ClearScenery(){
			// Destroy takes effect at the end of the frame, so removals made from OnDestroy do not
			// change the list during this loop. The list itself is not cleared here.
			foreach (NestedLevelElement element in sceneryElements) {
				MonoBehaviour.Destroy (element.gameObject);
			}
		}

		public LevelElement[] GetAllElements(){
			return GameObject.FindObjectsOfType (typeof(LevelElement)) as LevelElement[];
		}

		public void ClearElements(){
			DestroyElements (elements);
		}

		private void DestroyElements(List<LevelElement> elements){
			// Destroys every LevelElement found in the scene, not only those in the passed list,
			// which is emptied afterwards.
			LevelElement[] foundElements = GetAllElements ();
			foreach (LevelElement element in foundElements) {

				// Destroying an earlier element's object can already remove this one, for example
				// when it is a child, and the null check skips it.
				if (element != null)
					MonoBehaviour.DestroyImmediate (element.gameObject);
			}
			elements.Clear ();
		}

		public List<GameObject[]> GetIntersections()
		{    
			Bounds[] boundsArray = new Bounds[this.elements.Count];
			for (int i = 0; i < elements.Count; i++) {
				boundsArray [i] = Util.CalculateObjectBounds (elements [i].gameObject);
			}

			List<GameObject[]> result = new List<GameObject[]>();

			// j starts after i, so each unordered pair is tested once: three elements give the
			// pairs 0-1, 0-2 and 1-2.
			for (int i = 0; i < boundsArray.Length; i++) {  
				Bounds tempBounds = boundsArray [i];   

				for (int j = i + 1; j < boundsArray.Length; j++)
				{
					if (tempBounds.Intersects (boundsArray [j])){
						result.Add (new GameObject[] {elements [i].gameObject, elements [j].gameObject});
					}
				}
			}
			return result;
		}

		public Tuple<LevelElement, LevelElement>[] GetDuplicates(){
			List<Tuple<LevelElement, LevelElement>> result = new List<Tuple<LevelElement, LevelElement>> ();

			LevelElement[] foundElements = GetAllElements ();
			for (int i = 0; i < foundElements.Length; i++) {
				for (int j = i + 1; j < foundElements.Length; j++) {
					// Elements whose stored positions lie within 0.01 units of each other count as
					// duplicates. The search covers the whole scene, whether an element is
					// registered or not.
					if ((foundElements[i].TransformValue.Position - foundElements[j].TransformValue.Position).magnitude < 0.01f){
						result.Add(new Tuple<LevelElement, LevelElement>(foundElements[i], foundElements[j]));
					}
				}
			}

			return result.ToArray ();
		}
	}
}
