using UnityEngine;

/// <summary>
/// This enumeration describes each product type present in the UI Store.
/// </summary>
public enum StoreProductType {
    /// <summary>
    /// None is 0; Product through Level follow as 1 to 5.
    /// </summary>
    None = 0,
    Product,
    Upgrade,
    Character,
    Powerup,
    Level
}
