using UnityEngine;

public class StarsCountDisplay : MonoBehaviour
{
  public IAP.IAPItemID itemID;
  public Label label;

  /// <summary>
  /// Falls back to the Label on this GameObject when none is assigned in the inspector.
  /// </summary>
  private Label Label
  {
    get
    {
      if (label == null)
        label = GetComponent<Label>();
      return label;
    }
  }

  /// <summary>
  /// The text is built once at start and does not update if the star count changes later.
  /// </summary>
  private void Start()
  {
    int curencyStarCount = IAP.StoreManager.Instance.GetCurencyStarCount();
    Label.Text = string.Concat(new object[5]
    {
      "You have collected ",
      curencyStarCount,
      "/",
      IAP.StoreManager.Instance.GetRequiredStarCount(itemID),
      " stars so far."
    });
  }
}
