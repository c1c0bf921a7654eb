using UnityEngine;

/// <summary>
/// An item a WorldItemManager lays in a module.
/// </summary>
public class WorldItem : MonoBehaviour
{
    public ItemType itemType;
    public Transform parentModule;
    public Vector3 offset;
    /// <summary>
    /// Set for an item that follows the runner to each new module.
    /// </summary>
    public bool advanceParent;

    protected virtual void Awake()
    {
    }

    protected virtual void OnDisable()
    {
    }

    public bool CanAdvanceParent()
    {
        return advanceParent;
    }
}
