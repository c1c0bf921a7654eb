using UnityEngine;

/// <summary>
/// This enumeration descrives possible UI element types for the UICollectionItem class.
/// </summary>
public enum UIItemType {
    /// <summary>
    /// Button is 0, the type an unassigned item field takes.
    /// </summary>
    Button,
    Scrollbar,
    Switch
}
