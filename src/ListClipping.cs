/*
 * Pushes the list's clip rectangle into the _ClipRect vector of every element material, also in
 * edit mode; the rectangle is the list's world x and y plus VisibleArea width and height.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ListClipping : MonoBehaviour {
    public Material[] elementMaterials;
    public SlideList list;

    Vector4 lastVector;
    Vector4 currentVector;
    private string shaderPropertyName = "_ClipRect";

    void Update() {
        currentVector = CalculateRect();
        // Materials are written only when the rectangle has changed since the last frame.
        if (currentVector != lastVector) {
            lastVector = currentVector;
            for (int i = 0; i < elementMaterials.Length; i++) {
                elementMaterials[i].SetVector(shaderPropertyName, currentVector);
            }
        }
    }

    Vector4 CalculateRect() {
        Vector2 listPosition = (Vector2)list.transform.position;
        return new Vector4(listPosition.x, listPosition.y, list.VisibleArea.x, list.VisibleArea.y);
    }
}
