/*
 * Serializable entry naming a game item and how many of it a pack contains.
 */
using System;
using UnityEngine;

namespace IAP
{
    [Serializable]
    public class IAPGameItemPackData
    {
        public GameItemID itemID;
        public int count;
    }
}
