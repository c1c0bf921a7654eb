using UnityEngine;

/// <summary>
/// This enumeration describes the different types of world items supported.
/// </summary>
public enum WorldItemCategory
{
    /// <summary>
    /// Non-zero values are distinct bits, so Roof | Bridge gives 5.
    /// </summary>
    None = 0,
    Roof = 1,
    Balcony = 2,
    Bridge = 4,
    Street = 8,
    Construction = 16
}
