/*
 * Subscribes to LevelBuilder at Awake, queues each module LevelBuilder loads and calls
 * PopulateNewModule delayLoading seconds later. Subclasses override PopulateNewModule to place
 * items through the Add overloads, which record each item with its parent module. Awake has to run
 * before LevelBuilder's Start loads the first modules, or those loads are not seen. Items go back
 * by parent through RemoveConsecutiveByParent or all at once through ResetItems; the base
 * FirstModuleUnloaded hook does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays items in each module that LevelBuilder loads, from pools of copies, and takes them back when
/// their module unloads. loadedItems and itemParents are index-aligned.
/// </summary>
public class WorldItemManager : MonoBehaviour
{
    public List<Transform> itemBank;
    public Milestone[] milestones;
    public bool populate = true;
    public Vector3 itemOffset;
    public float delayLoading;

    public List<LevelModule> moduleQueue = new List<LevelModule>();
    public List<Transform> loadedItems = new List<Transform>();
    public List<Transform> itemParents = new List<Transform>();
    public List<WorldItem> advancingItems = new List<WorldItem>();
    public int itemsGenerated;

    /// <summary>
    /// Made in Awake, so Add and CreateObjectPool need Awake to have run first.
    /// </summary>
    protected ItemInstancer instancer;

    public virtual void Awake()
    {
        instancer = new ItemInstancer();

        // Singlet finds the scene's LevelBuilder, or makes one on a new GameObject if there is
        // none.
        LevelBuilder levelBuilder = Singlet<LevelBuilder>.Instance;
        levelBuilder.OnModuleLoaded += ModuleLoaded;
        levelBuilder.OnModuleUnloaded += FirstModuleUnloaded;
    }

    private void ModuleLoaded(LevelModule module)
    {
        moduleQueue.Add(module);
        // Each load schedules its own call by name. When LevelBuilder's Start loads four modules
        // in one frame, four calls are queued; in the base the first call clears all four entries
        // and the other three find the queue empty.
        Invoke("PopulateNewModule", delayLoading);
    }

    /// <summary>
    /// count inactive copies of item. addToExisting adds them to a pool the item has already.
    /// </summary>
    public void CreateObjectPool(Transform item, int count, bool addToExisting = false)
    {
        // Pools are keyed by the item's transform; without addToExisting, a second call for the
        // same item changes nothing.
        instancer.CreatePool(item, count, addToExisting);
    }

    public virtual Transform[] Add(Transform parent, Transform item, Vector3 position, Quaternion rotation, int count = 1, bool createInstance = true)
    {
        // With createInstance, count copies come from the item's pool, placed and activated.
        // Without it, the item itself is the only entry and count is ignored.
        Transform[] added = createInstance ? instancer.CreateInstance(item, position, rotation, count) : new Transform[] { item };

        // Only the item itself needs moving here; the instancer has already placed its copies.
        if (!createInstance)
        {
            item.position = position;
            item.rotation = rotation;
        }

        // Each entry is stored with its parent at the same index of the two lists. itemsGenerated
        // goes back to 0 only in ResetItems.
        foreach (Transform t in added)
        {
            loadedItems.Add(t);
            itemParents.Add(parent);
            itemsGenerated++;
        }

        return added;
    }

    public Transform Add(Transform parent, Transform item, Vector3 position, Quaternion rotation, bool createInstance)
    {
        // One item, so the single element is returned.
        return Add(parent, item, position, rotation, 1, createInstance)[0];
    }

    public Transform Add(Transform parent, int bankIndex, Vector3 position, Quaternion rotation)
    {
        // bankIndex indexes itemBank and throws when out of range; in Program, index 0 is the
        // star.
        return Add(parent, itemBank[bankIndex], position, rotation, 1, true)[0];
    }

    public Transform[] Add(Transform parent, int bankIndex, Vector3 position, Quaternion rotation, int count, bool createInstance)
    {
        return Add(parent, itemBank[bankIndex], position, rotation, count, createInstance);
    }

    public Lane[] GetLanes()
    {
        // A new array on every call, in the order left, centre, right.
        return new Lane[] { Lane.Left, Lane.Center, Lane.Right };
    }

    /// <summary>
    /// Called delayLoading seconds after a module loads; the base places nothing.
    /// </summary>
    public virtual void PopulateNewModule()
    {
        // The base drops the queued modules without placing anything.
        moduleQueue.Clear();
    }

    /// <summary>
    /// Advancing items still active move to the module loaded last.
    /// </summary>
    public void AdvanceItems()
    {
        // The last entry of LevelBuilder's activeModules; this throws if no module is active.
        Transform module = Singlet<LevelBuilder>.Instance.GetLastLoadedModule();

        // Destroyed items (Unity's == treats them as null) and items hidden in the hierarchy leave
        // the list before the others move.
        advancingItems.RemoveAll(item => item == null || !item.gameObject.activeInHierarchy);

        foreach (WorldItem item in advancingItems)
        {
            item.parentModule = module;

            // Looked up by root transform, since loadedItems holds top-level copies; an item with
            // no record (index -1) only gets its parentModule changed.
            int index = loadedItems.IndexOf(item.transform.root);
            if (index >= 0)
                itemParents[index] = module;
        }
    }

    public void PlaceMilestone(LevelModule module)
    {
        foreach (Milestone milestone in milestones)
        {
            // Matched by reference, so a milestone only fires for the exact module object it
            // names. isInstance becomes createInstance false, so the scene object itself is moved
            // instead of copied.
            if (milestone.module == module)
                AddMilestone(module, milestone.lane, milestone.pointIndex, milestone.item, milestone.forcePlacement, !milestone.isInstance);
        }
    }

    public virtual bool AddMilestone(LevelModule module, Lane lane, int pointIndex, Transform item, bool forcePlacement = false, bool createInstance = true)
    {
        // For Program's milestone this is Patio01's left point 8 at z 80; the item lands
        // itemOffset above it.
        Transform point = module.Points(lane).GetPointTransform(pointIndex);
        // The parent is the module's transform, which is what RemoveConsecutiveByParent must be
        // given to take the item back.
        Add(module.transform, item, point.position + itemOffset, point.rotation, createInstance);
        return true;
    }

    /// <summary>
    /// Runs each time LevelBuilder unloads its oldest module.
    /// </summary>
    protected virtual void FirstModuleUnloaded()
    {
    }

    /// <summary>
    /// Every loaded item of that parent goes back to its pool and leaves both lists.
    /// </summary>
    public void RemoveConsecutiveByParent(Transform parent)
    {
        // Walks backwards so RemoveAt does not shift entries still to be visited. With parents [A,
        // B, A], indices 2 and then 0 go, leaving [B]. Matching entries need not be adjacent.
        for (int i = loadedItems.Count - 1; i >= 0; i--)
        {
            if (itemParents[i] == parent)
            {
                // An inactive copy is what ItemInstancer hands out again, so this returns it to
                // its pool; an item added without a copy is only hidden.
                loadedItems[i].gameObject.SetActive(false);
                loadedItems.RemoveAt(i);
                itemParents.RemoveAt(i);
            }
        }
    }

    public virtual void ResetItems()
    {
        foreach (Transform item in loadedItems)
            item.gameObject.SetActive(false);

        // Pools are kept, so their copies are reused after a reset.
        loadedItems.Clear();
        itemParents.Clear();
        advancingItems.Clear();
        moduleQueue.Clear();
        itemsGenerated = 0;
    }
}
