/*
 * A selectable UI button that, when clicked or submitted, logs a store event and then either opens
 * the app's store listing or launches the app, depending on whether it is installed. Subclasses
 * supply the id by overriding appId. Pointer clicks go through the same submit path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using BRANODEX.Utils;

namespace BRANODEX.MoreGames {
	/// <summary>
    /// Base class for app buttons.
    /// </summary>
	public abstract class AppButton : Selectable, IUpdateSelectedHandler, ISubmitHandler, IPointerClickHandler, IEventSystemHandler
	{
		#region CONSTANTS
		public static readonly float _focusTime = 0.25f;
		#endregion CONSTANTS
		
		#region VARIABLES
		// Properties
		protected virtual string appId { get { return string.Empty; } }
		
		/// <summary>
		/// This is queried on every read rather than cached, so OnSubmit sees whether the app is
		/// installed at the moment of the press.
		/// </summary>
		private bool isInstalled { 
			get { return PluginManager.AppIsInstalled(appId); }
		}
        #endregion VARIABLES

		#region INIT
		#endregion INIT

		#region METHODS
		// Overrides
		public virtual void OnUpdateSelected (BaseEventData eventData) {
		}

		public override void OnSelect(BaseEventData eventData)
		{
			base.OnSelect (eventData);
		}

		public override void OnDeselect(BaseEventData eventData)
		{
			base.OnDeselect (eventData);
			// Deselecting always puts the button back to unit scale.
			transform.localScale = Vector3.one;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			// Clicks reuse the submit logic, so mouse or touch input acts the same as keyboard or
			// controller submit.
			OnSubmit (eventData);
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			// The event is logged before the branch, even when appId is empty.
			PluginManager.LogEvent("MoreGames DisplayStore", new Dictionary<string, string>{{"appId", appId}});
            if (!isInstalled)
			{
                if(!String.IsNullOrEmpty(appId)) {
                    // The source "more_games" and the local parameter named appId are passed along
                    // with the target id.
                    PluginManager.DisplayAppInStore(appId, "more_games", PluginManager.GetLocalParameter ("appId"));
                }
                else {
                    PMLogger.Log("[Valvitix More Games] Was about to show app in the store, but the app id is null!");
                }
			}
			else
			{
                // An empty id only produces a log message and opens nothing.
                if (!String.IsNullOrEmpty(appId)) {
                    AndroidUtilitiesManager.Instance.OpenApp(appId);
                }
                else {
                    PMLogger.Log("[Valvitix More Games] Was about to open an app, but the app id is null!");
                }
			}
		}
		#endregion METHODS
    }
}
