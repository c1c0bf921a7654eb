/*
 * Clears obstacles from chosen lanes shortly after this object is enabled. When the delay ends,
 * one ray is cast for each entry in lanes from an offset point on orginTransform. Each ray is
 * shifted sideways by the player's lane width times the lane's integer value, and the root of any
 * hit on layerMask goes to ObstacleManager.Remove. OnDrawGizmos draws the same rays.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleRemoverRaycast : MonoBehaviour
{
    public Lane[] lanes;

    private CharacterMotor playerMotor;

    private ObstacleManager obstacleManager;
    public Transform orginTransform;

    public float delay = 0.1f;

    public Vector3 offset = new Vector3(0, 0.5f, 0);
    public float distance = 10.0f;

    public Vector3 direction = -Vector3.forward;
    public LayerMask layerMask = (1 << 11);

    void Awake()
    {
        playerMotor = Singlet<GameState>.Instance.playerMotor;
        obstacleManager = GameObject.FindGameObjectWithTag("ObstacleManager").GetComponent<ObstacleManager>();

        if (orginTransform == null)
            orginTransform = transform;
    }

    void OnEnable()
    {
        // Removal runs once per enable, and CancelInvoke in OnDisable drops it if the object is
        // disabled before the delay ends.
        Invoke("RemoveObstacles", delay);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void RemoveObstacles()
    {
        RaycastHit hit;
        Vector3 rayOrigin = orginTransform.position + orginTransform.TransformDirection(offset);
        Vector3 laneWidth = playerMotor.laneWidth * orginTransform.right;
        Vector3 rayDirection = orginTransform.TransformDirection(direction);

        for (int i = 0; i < lanes.Length; i++)
        {
            // With laneWidth 2.4, a lane whose integer value is -1 starts its ray 2.4 units
            // against orginTransform.right.
            Ray ray = new Ray(rayOrigin + laneWidth * (int)lanes[i], rayDirection);

            if (Physics.Raycast(ray, out hit, distance, layerMask))
            {
                // The root is removed, so a hit on any child collider takes out the whole
                // obstacle.
                obstacleManager.Remove(hit.transform.root);
            }
        }
    }

    void OnDrawGizmos()
    {
        // Awake's fallback to the own transform, for the editor before Awake has run.
        Transform origin = orginTransform != null ? orginTransform : transform;
        Vector3 right = origin.right;
        Vector3 rayOrigin = origin.position + origin.TransformDirection(offset);
        Vector3 rayDirection = origin.TransformDirection(direction);

        right *= playerMotor != null ? playerMotor.laneWidth : 2.4f;

        for (int i = 0; i < lanes.Length; i++)
        {
            Vector3 p = rayOrigin + right * (int)lanes[i];
            Gizmos.DrawLine(p, p + rayDirection * distance);
        }
    }
}
