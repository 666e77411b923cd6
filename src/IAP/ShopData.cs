/*
 * Holds one player's store state: a currency balance, per-item counts keyed by GameItemID, and
 * per-product purchase counts keyed by string. Absent item counts read as zero, so AddItems and
 * ConsumeItems work on items never seen before. A purchase history is created on its first
 * increment, and lookups for unknown ids return one shared empty instance.
 */
using System.Collections.Generic;

namespace IAP
{
    public class ShopData
    {
        public class ItemPurchaseHistory
        {
            public ItemPurchaseHistory()
            {

            }

            public int PurchaseCount
            {
                get;
                set;
            }

            public static readonly ItemPurchaseHistory emptyHistory = new ItemPurchaseHistory();
        }

        public ShopData()
        {
            CurrencyCount = 0;
            ItemCount = new Dictionary<GameItemID, int>();
            ItemsPurchaseHistory = new Dictionary<string, ItemPurchaseHistory>();
        }

        public int CurrencyCount
        {
            get;
            set;
        }

        public Dictionary<GameItemID, int> ItemCount
        {
            get;
            set;
        }

        public Dictionary<string, ItemPurchaseHistory> ItemsPurchaseHistory
        {
            get;
            set;
        }

        public void AddItems(GameItemID itemID, int toAdd)
        {
            // A missing entry counts as zero, so adding 3 to an unseen item stores 3.
            ItemCount[itemID] = GetItemCount(itemID) + toAdd;
        }

        public bool ConsumeItems(GameItemID itemID, int toConsume)
        {
            int total = GetItemCount(itemID);

            // Deduct only when enough is held: with 5 held, consuming 5 leaves 0 and returns true,
            // while consuming 6 changes nothing and returns false.
            if (total >= toConsume)
            {
                ItemCount[itemID] = total - toConsume;
                return true;
            }

            return false;
        }

        public int GetItemCount(GameItemID itemID)
        {
            int count;
            // TryGetValue leaves count at 0 when the key is absent, which gives the zero default.
            ItemCount.TryGetValue(itemID, out count);

            return count;
        }

        public void IncreaseItemPurchaseCountHistory(string itemID)
        {
            ItemPurchaseHistory history;
            // The first increment creates and stores the history, so later increments change that
            // same object.
            if (!ItemsPurchaseHistory.TryGetValue(itemID, out history))
            {
                history = new ItemPurchaseHistory();
                ItemsPurchaseHistory[itemID] = history;
            }

            history.PurchaseCount++;
        }

        public ItemPurchaseHistory GetItemPurchaseHistory(string itemID)
        {
            ItemPurchaseHistory history;
            if (ItemsPurchaseHistory.TryGetValue(itemID, out history))
            {
                return history;
            }

            // Unknown ids share this one instance with PurchaseCount 0, and it is not added to the
            // dictionary.
            return ItemPurchaseHistory.emptyHistory;
        }
    }
}
