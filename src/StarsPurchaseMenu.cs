using UnityEngine;

/// <summary>
/// Has no behaviour; Start and Update are empty.
/// </summary>
public class StarsPurchaseMenu : MonoBehaviour
{
  private void Start()
  {
  }

  private void Update()
  {
  }
}
