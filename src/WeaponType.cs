/// <summary>
/// This enumeration lists the different weapon types. This is persisted via Prefabs.
/// </summary>
public enum WeaponType {
    /// <summary>
    /// None is 1, not 0, so a default-initialized field matches no member.
    /// </summary>
    None = 1,
    Feet = 2,
    Star = 4,
    Shield = 8,
    Speed = 16,
    Flyer = 32
}
