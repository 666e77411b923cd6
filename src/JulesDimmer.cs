/*
 * Fades a mesh's vertex colors as named menus open or close. Awake fills each entry's four target
 * colors and applies the defaults, and Start subscribes to MenuManager events, which OnDestroy
 * removes. A matching open fades to that entry's colors, while a close fades back only if
 * goToDefaultOnMenuClose is set. Fully transparent results hide the renderer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JulesDimmer : MonoBehaviour
{
    [Serializable]
    public class DimHelperClass
    {
        public string menuName;
        public Color dimColor;
        public bool goToDefaultOnMenuClose;
        public Color[] DimColors { get { return _dimColors; } }

        public void Init()
        {
            for (int i = 0; i < 4; i++)
            {
                _dimColors[i] = dimColor;
            }
        }

        /// <summary>
        /// These arrays become the mesh's vertex colors, so the mesh needs exactly four vertices.
        /// </summary>
        private Color[] _dimColors = new Color[4];
    }

    private Color[] colorsDefault = new Color[4];

    private Mesh mesh;

    public List<DimHelperClass> menus;

    public float animationTime;

    public Color defaultColor;

    void Awake()
    {
        foreach (var menu in menus)
        {
            menu.Init();
        }

        for (int i = 0; i < colorsDefault.Length; i++)
        {
            colorsDefault[i] = defaultColor;
        }

		// sharedMesh is edited directly, so the colors apply to every object using this mesh
		// asset.
		mesh = GetComponent<MeshFilter>().sharedMesh;
            mesh.colors = colorsDefault;

        // The renderer is hidden when the default's first vertex alpha is zero.
        if (mesh.colors[0].a == 0)
        {
                GetComponent<Renderer>().enabled = false;
            }
    }


	// Use this for initialization
	void Start ()
    {
        MenuManager.Instance.MenuOpen += HandleMenuOpen;
        MenuManager.Instance.MenuClose += HandleMenuClose;
    }

    void OnDestroy()
    {
        MenuManager.Instance.MenuOpen -= HandleMenuOpen;
        MenuManager.Instance.MenuClose -= HandleMenuClose;
    }

    private void HandleMenuOpen(MenuWindow obj)
    {
        var menu = menus.Find(dim => dim.menuName == obj.name);
        if (menu != null)
        {
            // Stops any running fade so only one writes the mesh, and the new fade starts from the
            // current colors.
            StopAllCoroutines();
            StartCoroutine(LerpAlpha(mesh.colors, menu.DimColors));
        }
    }

    private void HandleMenuClose(MenuWindow obj)
    {
        var menu = menus.Find(dim => dim.menuName == obj.name);
        if (menu != null && menu.goToDefaultOnMenuClose)
        {
            StopAllCoroutines();
            StartCoroutine(LerpAlpha(mesh.colors, colorsDefault));
        }
    }

    IEnumerator LerpAlpha(Color[] colorsFrom, Color[] colorsTo)
    {
        GetComponent<Renderer>().enabled = true;
        // Real time ignores Time.timeScale, so fades still run when timeScale is zero.
        var startTime = Time.realtimeSinceStartup;
        float elapsedTime = 0;
        Color[] colors = colorsFrom.Clone() as Color[];

        do
        {
            for (int i = 0; i < mesh.colors.Length; i++)
            {
                // With animationTime 0.5 and 0.25 seconds elapsed, t is 0.5, which is halfway; the
                // first pass uses t of 0.
                colors[i] = Color.Lerp(colorsFrom[i], colorsTo[i], elapsedTime / animationTime);
            }
            mesh.colors = colors;
            elapsedTime = Time.realtimeSinceStartup - startTime;
            yield return 0;
        } while (elapsedTime < animationTime);

        mesh.colors = colorsTo;
        if (colorsTo[0].a == 0)
        {
            GetComponent<Renderer>().enabled = false;
        }
    }
}
