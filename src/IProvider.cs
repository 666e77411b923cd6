/*
 * Minimal provider contract: Initialize with a parent Transform and id strings, plus a settable
 * enable flag.
 */
using UnityEngine;

public interface IProvider
{
    event AdAction FalseBackFromBackgroundEvent;

    bool IsProviderEnable { get; set; }

    void Initialize(Transform parent, string[] ids);
}
