using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One pool of inactive copies a prefab. Copies are reused while inactive.
/// </summary>
public class ItemInstancer
{
    private Dictionary<Transform, List<Transform>> pools = new Dictionary<Transform, List<Transform>>();

    /// <summary>
    /// Without addToExisting, an item that has a pool already keeps it as it is.
    /// </summary>
    public void CreatePool(Transform item, int count, bool addToExisting)
    {
        List<Transform> pool;

        if (!pools.TryGetValue(item, out pool))
            pools[item] = pool = new List<Transform>();
        else if (!addToExisting)
            return;

        for (int i = 0; i < count; i++)
            pool.Add(NewCopy(item));
    }

    /// <summary>
    /// Active copies, taken from the inactive ones first; the pool grows when all are in use.
    /// </summary>
    public Transform[] CreateInstance(Transform item, Vector3 position, Quaternion rotation, int count)
    {
        List<Transform> pool;

        if (!pools.TryGetValue(item, out pool))
            pools[item] = pool = new List<Transform>();

        Transform[] instances = new Transform[count];

        for (int i = 0; i < count; i++)
        {
            Transform copy = pool.Find(t => !t.gameObject.activeSelf);

            if (copy == null)
            {
                copy = NewCopy(item);
                pool.Add(copy);
            }

            copy.position = position;
            copy.rotation = rotation;
            copy.gameObject.SetActive(true);
            instances[i] = copy;
        }

        return instances;
    }

    private Transform NewCopy(Transform item)
    {
        Transform copy = Object.Instantiate(item, item.position, item.rotation);
        copy.gameObject.SetActive(false);
        return copy;
    }
}
