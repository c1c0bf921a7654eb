/*
 * Takes an obstacle root out of play and tells listeners about it.
 */
using UnityEngine;
using System;

public class ObstacleManager : MonoBehaviour
{
    public event Action<Obstacle> OnObstacleRemove;

    public void Remove(Transform root)
    {
        // Deactivated first, so listeners already see the root inactive.
        root.gameObject.SetActive(false);

        Obstacle obstacle = root.GetComponent<Obstacle>();

        // A root without an Obstacle is hidden but not announced.
        if (obstacle != null && OnObstacleRemove != null)
            OnObstacleRemove(obstacle);
    }
}
