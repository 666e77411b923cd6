/*
 * Shows one app entry built from a PMMGAppInfo and acts on it through AppButton. SetAndLoad stores
 * the id and sets the title. It then switches the HasApp or DontHaveApp frame on by install state,
 * records an impression, fills the rating stars and starts an asynchronous icon load. Awake must
 * run before SetAndLoad, because it looks up the frame objects. The icon load reports back through
 * static resource-manager events and passes the result to ValvitixMoreGamesWindowManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using BRANODEX.Utils;

namespace BRANODEX.MoreGames {
	public class AppIcon : AppButton
	{
		#region CONSTANTS
		public static readonly float _focusedShadowAlpha = 0.50f;
		#endregion CONSTANTS
		
		#region VARIABLES
		// Public
		public RawImage icon;
		public Image shadow;
		public Text appName;
		public Text price;
		public List<Image> stars = new List<Image>();
		
		// Properties
		private string _appid;
			
		public string AppId { get { return _appid; } }

		/// <summary>
		/// Until SetAndLoad runs this is null, so the base OnSubmit only logs.
		/// </summary>
		protected override string appId
        {
            get
            {
				return _appid;
			}
		}
		
		/// <summary>
		/// The resource manager's events are static and fire for every resource, so this name lets
		/// each icon's handlers ignore loads that belong to other icons.
		/// </summary>
		private string currentRequestetdResource;
		
		public GameObject HasApp;
		public GameObject DontHaveApp;
		
		private GameObject appFrame;
        #endregion VARIABLES

		#region INIT
		// Overrides

		public override void OnUpdateSelected (BaseEventData eventData) {
            base.OnUpdateSelected(eventData);
		}

		protected override void Awake()
		{
			base.Awake();
			
			// Hides the shadow almost at once, ignoring time scale.
			if(shadow != null) shadow.CrossFadeAlpha (0, 0.01f, true);
						
			// Expects the first child to be a frame holding children named HasApp and DontHaveApp.
			// If either is missing, Find returns null and .gameObject throws.
			appFrame = transform.GetChild(0).gameObject;
			HasApp = appFrame.transform.Find("HasApp").gameObject;
			DontHaveApp = appFrame.transform.Find("DontHaveApp").gameObject;
			
		}
		#endregion INIT

		#region METHODS

		public override void OnSelect(BaseEventData eventData)
		{
			base.OnSelect (eventData);
			
			transform.localScale = Vector3.one;
		}

		public override void OnDeselect(BaseEventData eventData)
		{
			base.OnDeselect (eventData);
		}
		
		public void SetActive(bool active) {
			appFrame.SetActive(active);
		}

		public void SetAndLoad(PMMGAppInfo pMMGAppInfo)
		{
			// With null info nothing is changed and no load is requested.
			if (pMMGAppInfo == null) return;
			
			_appid = pMMGAppInfo.appId;
			appName.text = pMMGAppInfo.title;

			if (!PluginManager.AppIsInstalled(_appid))
			{
				DontHaveApp.SetActive(true);
				HasApp.SetActive(false);
			}
			else
			{
				HasApp.SetActive(true);
				DontHaveApp.SetActive(false);
			}

			PMActivityTracker.TrackAppImpression(_appid, PMImpressionType.more_games_icon);
		
			setStars(pMMGAppInfo.rating);
		
			RequestIconResource(pMMGAppInfo.iconInResources);
		}

		public bool IsAppInstalled() {
			return PluginManager.AppIsInstalled(_appid);
		}

		public void SetInstalledAppGraphics()
		{
			if (!IsAppInstalled())
			{
				DontHaveApp.SetActive(true);
				HasApp.SetActive(false);
			}
			else
			{
				HasApp.SetActive(true);
				DontHaveApp.SetActive(false);
			}
		}

		public void AppWasInstalled(bool updateButton) {
			// The icon is reported through AppIconFailed and then destroyed, and OnDestroy then
			// detaches its event handlers.
			ValvitixMoreGamesWindowManager.Instance.AppIconFailed(this);

			GameObject.Destroy(gameObject);
		}

		private void setStars(float rating) {
			var starsTransform = this.gameObject.transform.GetChild(0).Find("Stars");
			// A rating of zero or less hides the whole Stars group.
			if(rating <= 0)
			{
				starsTransform.gameObject.SetActive(false);
			}
			else
			{
				// Stars whose index is below the whole part of the rating are left as they are.
				// For example, a rating of 3.5 leaves stars 0 to 2 and sets star 3 to a fill of
				// 0.5.
				for (int i = 0; i < 5; i++) {
					if (rating < i+1) {
						// The fillable star images are children 5 to 9 of Stars, with index i
						// offset by five.
						Image yellowstar = starsTransform.GetChild(i+5).GetComponent<Image>();
						if(i-rating >= 1) {
							yellowstar.fillAmount = 0.0f;
						} else {
							yellowstar.fillAmount = rating-i;
						}
					}
				};
			}
		}

		private void RequestIconResource(string iconInResources) {
			currentRequestetdResource = iconInResources;

			// The handlers are attached before the load starts, so they are in place whenever the
			// result event fires.
			PMNewResourceManager.ResourceLoadedEvent += OnIconLoaded;
			PMNewResourceManager.FailToLoadResourceEvent += OnIconFailed;

			PMNewResourceManager.LoadResource (currentRequestetdResource, true);
		}

		private void OnIconLoaded (UnityEngine.Object data, string resourceId) {
			if (resourceId != currentRequestetdResource) return;

			PMNewResourceManager.ResourceLoadedEvent -= OnIconLoaded;
			PMNewResourceManager.FailToLoadResourceEvent -= OnIconFailed;

			if (PMLogger.DEBUG) PMLogger.Log ("Loaded: " + resourceId, this);

			if (icon != null) {
				// The cast expects a Texture2D, and any other loaded type throws. The manager is
				// told about the load only when an icon image exists.
				icon.texture = (Texture2D)data;
				icon.enabled = true;

				ValvitixMoreGamesWindowManager.Instance.AppIconLoaded(this);
			}
		}

		private void OnIconFailed (string resourceId) {
			if (resourceId != currentRequestetdResource) return;

			PMNewResourceManager.ResourceLoadedEvent -= OnIconLoaded;
			PMNewResourceManager.FailToLoadResourceEvent -= OnIconFailed;

			if (PMLogger.DEBUG) PMLogger.Log ("Failed to load: " + resourceId, this);

			// The manager is told about the failure, and the icon itself is left unchanged.
			ValvitixMoreGamesWindowManager.Instance.AppIconFailed(this);
		}

		protected override void OnDestroy () {
			// Removing handlers that are not attached does nothing, so this works whether or not
			// the load has finished.
			PMNewResourceManager.ResourceLoadedEvent -= OnIconLoaded;
			PMNewResourceManager.FailToLoadResourceEvent -= OnIconFailed;
		}

		#endregion METHODS
	}
}
