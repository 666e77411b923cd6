/*
 * Draws the build-information string as a label across the bottom of the screen with IMGUI, using
 * its own loaded copy of the data.
 */
using UnityEngine;

using Random = UnityEngine.Random;

namespace BuildVersionInfo
{
    public class BuildVersionGUI : MonoBehaviour
    {
        private BuildInfoDefinition buildData;
        private string buildInfoString;
        private Rect labelPlacement;
        private int fontSize = 20;

        void Awake()
        {
            this.buildData = BuildInfoDataManager.LoadBuildInfo();

            if (this.buildData != null)
            {
                this.buildInfoString = buildData.ToString();
                // The rectangle is computed once, fontSize pixels tall at the bottom edge, so a
                // later change of screen size doesn't move it. Without data, the string stays null
                // and nothing is drawn.
                this.labelPlacement = new Rect(0, Screen.height - this.fontSize, Screen.width, fontSize);
            }
        }

        void OnGUI()
        {
            if (!string.IsNullOrEmpty(this.buildInfoString))
            {
                GUI.Label(this.labelPlacement, this.buildInfoString);
            }
        }
    }
}
