using UnityEngine;


/// <summary>
/// GameItemCondition - check if the user owns at least one of the game item
/// </summary>
public class GameItemCondition : ButtonCondition {

    public IAP.GameItemID itemID;

    public override bool IsFullfiled () {

        // Counts owned units; zero or any negative count is not enough.
        if (IAP.StoreManager.Instance.GetGameItemCount(itemID) > 0) {
            return true;
        } else {
            return false;
        }
    }
}
