/*
 * Moves SlideList elements between two named layers, a visible one and an invisible one. When the
 * list starts moving, every element goes to the visible layer. When focus settles, either only
 * elements lying wholly outside the hide area are hidden, or every element except the focused one
 * is hidden. The hide area's size is taken once in Awake, from either the list's visible area or
 * its box collider.
 */
using UnityEngine;

public class SlideListElementHider : MonoBehaviour {
    public bool hideOutsideAreaOnly;
    public string guiLayerVisible = "GUI";
    public string guiLayerInvisible = "GUIInvisible";
    public HideArea hideArea;

    Vector2 hideAreaSize;
    SlideList list;
    int invisibleLayer;
    int visibleLayer;
    float maxAreaPosition;
    float minAreaPosition;

    public enum HideArea {
        ListVisibleArea, ListCollider
    }

    void Awake() {
        if (list == null) {
            list = (SlideList)GetComponent(typeof(SlideList));
        }
        list.BeginMove += HandleListBeginMove;
        list.FocusChange += HandleListFocusChange;
        invisibleLayer = LayerMask.NameToLayer(guiLayerInvisible);
        visibleLayer = LayerMask.NameToLayer(guiLayerVisible);
        switch (hideArea) {
            case HideArea.ListVisibleArea:
            hideAreaSize = list.VisibleArea;
            break;
            case HideArea.ListCollider:
            hideAreaSize = list.BoxCol.size;
            break;
        }
    }

    void HandleListBeginMove() {
        foreach (ListElement element in list.elements) {
            ParkingGame.Util.MoveToLayer(element.transform, visibleLayer);
        }
    }

    void HandleListFocusChange(ListElement item) {
        // The list's alignment is used as a vector axis index, so the area is measured along that
        // single axis.
        minAreaPosition = list.transform.position[(int)list.alignment] - hideAreaSize[(int)list.alignment] / 2;
        maxAreaPosition = list.transform.position[(int)list.alignment] + hideAreaSize[(int)list.alignment] / 2;
        for (int i = 0; i < list.elements.Count; i++) {
            if (hideOutsideAreaOnly) {
                float startElementPos = list.elements[i].transform.position[(int)list.alignment] - list.elements[i].Size[(int)list.alignment] / 2;
                float endElementPos = list.elements[i].transform.position[(int)list.alignment] + list.elements[i].Size[(int)list.alignment] / 2;
                // An element touching the edge stays visible. With the list at 0 and an area of 4,
                // an element at 2.5 with size 1 starts at 2, which is not beyond the limit of 2.
                if (endElementPos < minAreaPosition || startElementPos > maxAreaPosition) {
                    HideListElement(list.elements[i]);
                } else {
                    ParkingGame.Util.MoveToLayer(list.elements[i].transform, visibleLayer);
                }
            } else {
                if (list.elements[i] != item) {
                    HideListElement(list.elements[i]);
                }
            }
        }
    }

    void HideListElement(ListElement element) {
        ParkingGame.Util.MoveToLayer(element.transform, invisibleLayer);
    }
}
