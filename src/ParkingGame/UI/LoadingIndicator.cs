/*
 * Shows and hides one scene-wide loading overlay through static calls, which find the first
 * LoadingIndicator in the scene and cache it. Showing turns the graphics on and plays the
 * visibility animation forward. Hiding plays that animation in reverse. The graphics are turned
 * off and the indicator animations stopped only when the reverse run finishes.
 */
using UnityEngine;

namespace ParkingGame.UI {
	public class LoadingIndicator : MonoBehaviour {
		public GameObjectAnimation visibilityAnimation;
		public GameObjectAnimation[] indicatorAnimations;
		public GameObject[] graphicsObjects;

		static LoadingIndicator instance;
		static LoadingIndicator Instance {
			get {
				if (instance == null) {
					instance = FindObjectOfType(typeof(LoadingIndicator)) as LoadingIndicator;
				}
				return instance;
			}
		}
		private bool isVisible = false;

		void Start() {
			SetActiveGraphics(false);
		}

		public static void ShowActivityView() {
			if (Instance != null) {
				Instance.showActivityView();
			}
		}

		private void showActivityView() {
			if (!isVisible) {
				isVisible = true;
				float startTime = 0;
				// If a hide is still running, the reverse run is stopped and its finish handler
				// removed, so the graphics stay on and the forward run starts from CurrentTime.
				if (visibilityAnimation.IsPlaying) {
					visibilityAnimation.Stop();
					visibilityAnimation.AnimationFinished -= HandleHideAnimationFinished;
					startTime = visibilityAnimation.CurrentTime;
				} else {
					SetActiveGraphics(true);
				}
				visibilityAnimation.Play(startTime);
				for (int i = 0; i < Instance.indicatorAnimations.Length; i++) {
					indicatorAnimations[i].Play(Instance.indicatorAnimations[i].CurrentTime);
				}
			}
		}

		public static void HideActivityView() {
			if (Instance != null) {
				Instance.hideActivityView();
			}			
		}

		private void hideActivityView() {
			if (isVisible) {
				isVisible = false;
				float startTime = 0;
				if (visibilityAnimation.IsPlaying) {
					visibilityAnimation.Stop();
					visibilityAnimation.AnimationFinished -= HandleHideAnimationFinished;
					startTime = visibilityAnimation.CurrentTime;
				}
				visibilityAnimation.PlayReverse(startTime);
				// The handler is attached for each hide and removes itself once it fires.
				visibilityAnimation.AnimationFinished += HandleHideAnimationFinished;
			}
		}

		private void SetActiveGraphics(bool state) {
			if (graphicsObjects != null) {
				for (int i = 0; i < graphicsObjects.Length; i++) {
					if (graphicsObjects[i] != null) {
						graphicsObjects[i].SetActive(state);
					}
				}
			}	
		}

		void HandleHideAnimationFinished(GameObjectAnimation obj) {
			visibilityAnimation.AnimationFinished -= HandleHideAnimationFinished;
			for (int i = 0; i < Instance.indicatorAnimations.Length; i++) {
				Instance.indicatorAnimations[i].Stop();
			}
			SetActiveGraphics(false);
		}
	}
	
}
