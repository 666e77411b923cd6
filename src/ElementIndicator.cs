/*
 * Keeps a row of page-indicator switch buttons and optional next and previous buttons in step with
 * a SlideList. Each element the list adds gets a cloned indicator, and the row is re-centred with
 * the arrow buttons moved to its ends. A focus change lights the matching indicator and hides the
 * arrow at either end of the list. Pressing an indicator or an arrow moves the list. The list
 * events are subscribed in Awake, so elements added before then get no indicator.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ElementIndicator : MonoBehaviour {
    public SlideList slideList;
    public SwitchButton indicatorModel;
    public Button buttonNext;
    public Button buttonPrevius;

    private SwitchButton currentIndicator;
    private List<SwitchButton> indicators = new List<SwitchButton>();
    /// <summary>
    /// Width of one indicator, read from the newest clone's collider; it stays zero while no model
    /// is set.
    /// </summary>
    private float indicatorSize;
    private float separation = 0.1f;
    private float buttonsSeparation = 1;

    void Awake() {
        this.slideList.ElementAdded += this.HandleSlideListElementAdded;
        this.slideList.FocusChange += this.HandleSlideListFocusChange;
        this.slideList.ListCleared += this.HandleSlideListListCleared;
        if (this.buttonNext) {
            this.buttonNext.ButtonUp += this.HandleButtonNextButtonPressed;
        }
        if (this.buttonPrevius) {
            this.buttonPrevius.ButtonUp += this.HandleButtonPreviusButtonPressed;
        }
    }

    private void HandleButtonPreviusButtonPressed(Button obj) {
        this.slideList.SwitchToElementByOne(-1);
    }

    private void HandleButtonNextButtonPressed(Button obj) {
        this.slideList.SwitchToElementByOne(1);
    }

    void HandleSlideListFocusChange(ListElement listElement) {
        // In Rotation mode nothing here changes, so the indicators and arrows keep their previous
        // state.
        if (this.slideList.movementBounds != SlideList.ElementMovementBounds.Rotation) {
            int listElementIndex = this.slideList.elements.IndexOf(listElement);
            // The bounds check skips elements that have no indicator yet, and elements not in the
            // list, for which IndexOf gives -1.
            if ((indicators.Count > listElementIndex) && (listElementIndex >= 0) && (indicators.Count > 0)) {
                if (this.currentIndicator != null) {
                    this.currentIndicator.SetStateWithoutEvent(false);
                }
                this.currentIndicator = this.indicators[listElementIndex];
                if (this.currentIndicator != null) {
                    this.currentIndicator.SetStateWithoutEvent(true);
                }
                // With 3 indicators, index 0 hides Previous, index 2 hides Next, and index 1 shows
                // both.
                if (listElementIndex == 0) {
                    if (this.buttonPrevius) {
                        this.buttonPrevius.gameObject.SetActive(false);
                    }
                } else {
                    if (this.buttonPrevius) {
                        if (!this.buttonPrevius.gameObject.activeInHierarchy) {
                            this.buttonPrevius.gameObject.SetActive(true);
                        }
                    }
                }
                if (listElementIndex == indicators.Count - 1) {
                    if (this.buttonNext) {
                        this.buttonNext.gameObject.SetActive(false);
                    }
                } else {
                    if (this.buttonNext) {
                        if (!this.buttonNext.gameObject.activeInHierarchy) {
                            this.buttonNext.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    void HandleSlideListElementAdded(ListElement obj) {
        CreateIndicator();
        // A single element shows no indicators or arrows. From the second element on, all of them
        // are shown, and the focus call below then hides the arrow at the current end.
        if (indicators.Count < 2) {
            SetIndicatorVisibility(false);
        } else {
            SetIndicatorVisibility(true);
        }
        // Mathf.Abs is applied to CalculateCurrentElement's result before it indexes the list's
        // elements.
        HandleSlideListFocusChange(this.slideList.elements[Mathf.Abs(this.slideList.CalculateCurrentElement())]);
    }

    private void SetIndicatorVisibility(bool state) {
        foreach (SwitchButton item in indicators) {
            if (item != null) {
                item.gameObject.SetActive(state);
            }
        }
        if (this.buttonNext) {
            this.buttonNext.gameObject.SetActive(state);
        }
        if (this.buttonPrevius) {
            this.buttonPrevius.gameObject.SetActive(state);
        }
    }

    void HandleSlideListListCleared() {
        foreach (SwitchButton element in indicators) {
            if (element != null) {
                Destroy(element.gameObject);
            }
        }
        indicators.Clear();
    }

    void CreateIndicator() {
        // Without a model, a null entry is still added, so indicator indices stay aligned with
        // list element indices.
        SwitchButton newIndicator = null;
        if (this.indicatorModel != null) {
            newIndicator = Instantiate(indicatorModel);
            newIndicator.transform.parent = transform;
            newIndicator.gameObject.layer = gameObject.layer;
            indicatorSize = newIndicator.GetComponent<Collider>().bounds.size.x;
            newIndicator.ButtonUp += this.HandleButtonPressed;
        }
        indicators.Add(newIndicator);
        PlaceIndicators();
    }

    void PlaceIndicators() {
        if (this.indicatorModel != null) {
            Vector3 basePosition = Vector3.zero;
            // The row starts half its total pitch left of the origin. With 3 indicators, size 1
            // and separation 0.1, base x is -1.65 and the centres land at -1.15, -0.05 and 1.05.
            basePosition.x = -indicators.Count / 2f *
                (indicatorSize + separation);
            for (int i = 0; i < indicators.Count; i++) {
                indicators[i].transform.localPosition = basePosition + (indicatorSize / 2f) *
                    Vector3.right + (Vector3.right * i) * (indicatorSize + separation);
            }
            PlaceButtons(basePosition);
        }
    }

    void PlaceButtons(Vector3 basePosition) {
        this.PlaceButton(this.buttonNext, 1, basePosition);
        this.PlaceButton(this.buttonPrevius, -1, basePosition);
    }

    void PlaceButton(Button button, int direction, Vector3 basePosition) {
        if (!button) {
            return;
        }
        // Base x is the row's left edge. Multiplying it by -direction mirrors it to the right edge
        // for Next (direction 1) and keeps it on the left for Previous.
        basePosition.x = basePosition.x * -direction;
        bool restoreState = false;
        // A hidden button is enabled briefly so its bounds can be measured, and is disabled again
        // afterwards.
        if (!button.gameObject.activeInHierarchy) {
            button.gameObject.SetActive(true);            
            restoreState = true;
        }
        var bounds = ParkingGame.Util.CalculateObjectBounds(button.gameObject);
        // The button's centre sits its half-width plus buttonsSeparation beyond the row edge, on
        // the side given by direction.
        button.transform.localPosition = basePosition + Vector3.right * (float)direction *
           (bounds.extents.x + this.buttonsSeparation );
        if (restoreState) {
            button.gameObject.SetActive(false);
        }
    }

    void HandleButtonPressed(Button button) {
        // The pressed indicator's position in indicators is used as the element index to focus.
        slideList.SetCurrentElement(indicators.IndexOf(button as SwitchButton));
    }
}
