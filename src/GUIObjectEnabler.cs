using UnityEngine;

/// <summary>
/// One toggle button per listed object, below a gap of a quarter screen height.
/// </summary>
public class GUIObjectEnabler : MonoBehaviour {

    public GameObject[] gameObjects;

    void OnGUI()
    {
        GUILayout.Space(Screen.height / 4);
        foreach (GameObject go in gameObjects)
        {
            ButtonChangeState(go);
        }
    }
    private void ButtonChangeState(GameObject parent)
    {
        // Unassigned entries are skipped without a button.
        if (parent == null)
        {
            return;
        }
        if (GUILayout.Button(parent.name, new GUILayoutOption[] { GUILayout.Height(35) }))
        {
            // Flips from activeSelf, so a child of an inactive parent toggles its own flag but
            // stays hidden.
            parent.SetActive(!parent.activeSelf);
        }
    }

}
