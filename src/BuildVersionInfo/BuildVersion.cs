/*
 * A persistent singleton that loads the build information at startup. It adds the on-screen build
 * label when the build is a development build or when the DISPLAY_BUILD_INFO remote parameter is
 * true, which defaults to false. The check runs once initialization is done, either at once or
 * from InitializedEvent, and runs again on every Refresh.
 */
using UnityEngine;

namespace BuildVersionInfo
{
    public class BuildVersion : MonoBehaviourSingleton<BuildVersion>
    {
        public BuildInfoDefinition BuildInfo { get; private set; }

        protected override void Awake()
        {
            base.Awake();

            BuildInfo = BuildInfoDataManager.LoadBuildInfo();

            if (ApplicationInitialization.IsInitialized)
            {
                HandleInitializedEvent();
            }
            else
            {
                ApplicationInitialization.InitializedEvent += HandleInitializedEvent;
            }
            ApplicationInitialization.Refresh += HandleInitializedEvent;
        }

        void OnDestroy()
        {
            ApplicationInitialization.InitializedEvent -= HandleInitializedEvent;
            ApplicationInitialization.Refresh -= HandleInitializedEvent;
        }

        private bool CanDisplayBuildInformation()
        {
            return BuildInfo != null && (BuildInfo.BuildType == BuildInfoType.DEVELOPMENT
                || PluginManagerUtil.GetRemoteParamBool(RemoteParamName.DISPLAY_BUILD_INFO, false));
        }
        /// <summary>
        /// Only the one-time InitializedEvent subscription is dropped, so Refresh stays subscribed,
        /// and the component check stops a second label being added. Nothing here removes the label
        /// once it has been added.
        /// </summary>
        private void HandleInitializedEvent()
        {
            ApplicationInitialization.InitializedEvent -= HandleInitializedEvent;

            if (CanDisplayBuildInformation())
            {
                if (gameObject.GetComponent<BuildVersionGUI>() == null)
                {
                    gameObject.AddComponent<BuildVersionGUI>();
                }
            }
        }
    }
}
