/*
 * Spawns a copy of placeholder at this object's pose, by random chance, on Start or when Replace
 * is called, and destroys that copy on disable.
 */
using UnityEngine;
using System;

public class PlaceholderReplacer : MonoBehaviour
{
    public Transform placeholder;
    public bool replaceOnStart = true;
    public int chanceRatio = 1;

    private Transform instancedObject;

    void Start()
    {
        if (placeholder == null)
            return;

        if(replaceOnStart)
            Replace();

        if (chanceRatio < 1)
            chanceRatio = 1;
    }

    public void Replace()
    {
        // Range excludes chanceRatio, so with 4 the draw is 1 to 3 and a copy appears one time in
        // three.
        if (UnityEngine.Random.Range(1, chanceRatio) == 1)
        {
            instancedObject = Instantiate(placeholder, transform.position, transform.rotation);
        }
    }
    
    void OnDisable()
    {
        if (instancedObject != null)
        {
            Destroy(instancedObject.gameObject);
            instancedObject = null;
        }
    }
}
