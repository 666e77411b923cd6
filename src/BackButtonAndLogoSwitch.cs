using UnityEngine;

/// <summary>
/// Swaps the logo for the back button when a non-default menu opens, and back when the default menu
/// opens.
/// </summary>
public class BackButtonAndLogoSwitch : MonoBehaviour
{
  public GameObjectAnimation logo;
  public GameObjectAnimation backButton;
  /// <summary>
  /// True while the back button is showing; it guards against replaying an animation that is
  /// already in place.
  /// </summary>
  private bool state;

  private void Start()
  {
    MenuManager.Instance.MenuOpen += HandleMenuManagerInstanceMenuOpen;
    if (logo != null)
      logo.SetLastFrame();
    if (!(backButton != null))
      return;
    backButton.Rewind();
  }

  private void OnDestroy() => MenuManager.Instance.MenuOpen -= HandleMenuManagerInstanceMenuOpen;

  private void HandleMenuManagerInstanceMenuOpen(MenuWindow menu)
  {
    if (menu.isDefault)
    {
      if (!state)
        return;
      state = false;
      if (logo != null)
        logo.Play();
      if (!(backButton != null))
        return;
      backButton.PlayReverse();
    }
    else
    {
      // Only reacts when the opening menu has become current, and only once per switch.
      if (MenuManager.Instance.CurrentMenu != menu || state)
        return;
      state = true;
      if (logo != null)
        logo.PlayReverse();
      if (!(backButton != null))
        return;
      backButton.Play();
    }
  }
}
