/*
 * Prepares a patio level module each time it is enabled. First all of the LevelModule's hideable
 * objects are shown again. If the last module in LevelBuilder's active list has a name starting
 * with Patio00, the overlapping objects of both modules are then hidden. Otherwise, when
 * allowedOffset is non-zero, the module is shifted by one of four randomly chosen offsets.
 */
using UnityEngine;
using System;

public class PatioModule : MonoBehaviour
{
    public LevelModule levelModule;

    /// <summary>
    /// Cached in Awake; inside this class the field hides the inherited transform property.
    /// </summary>
    protected Transform transform;

    void Awake()
    {
        if (levelModule == null)
            levelModule = GetComponent<LevelModule>();

        transform = gameObject.transform;
    }

    void OnEnable()
    {
        if (levelModule.hideableObjects.Length > 0)
        {
            // turn all of the hideable objects back on
            for (int i = 0; i < levelModule.hideableObjects.Length; i++)
            {
                if (!levelModule.hideableObjects[i].activeSelf)
                    levelModule.hideableObjects[i].SetActive(true);
            }

            int activeCount = Singlet<LevelBuilder>.Instance.activeModules.Count;

            if (activeCount > 0)
            {
                // the previous module is the first patio module
                // so hide the overlapping objects of both modules
                if (Singlet<LevelBuilder>.Instance.activeModules[activeCount - 1].name.StartsWith("Patio00"))
                {
                    // The previous module needs at least two hideable objects, since its index 1
                    // is hidden while this module's index 0 is hidden.
                    levelModule.hideableObjects[0].SetActive(false);

                    Singlet<LevelBuilder>.Instance.activeModules[activeCount - 1].GetComponent<LevelModule>().hideableObjects[1].SetActive(false);
                }
                else if (levelModule.allowedOffset != Vector3.zero)
                {
                    // Range excludes 4, so 0 leaves the module in place, 1 raises it by
                    // allowedOffset.y, 2 moves it allowedOffset.z along its forward direction, and
                    // 3 does both.
                    int offsetIndex = UnityEngine.Random.Range(0, 4);
                    Vector3 finalOffset = Vector3.zero;

                    if (offsetIndex == 1)
                    {
                        finalOffset = new Vector3(0, levelModule.allowedOffset.y, 0);
                    }
                    else if (offsetIndex == 2)
                    {
                        finalOffset = transform.TransformDirection(new Vector3(0, 0, levelModule.allowedOffset.z));
                    }
                    else if (offsetIndex == 3)
                    {
                        finalOffset = transform.TransformDirection(new Vector3(0, levelModule.allowedOffset.y, levelModule.allowedOffset.z));
                    }

                    transform.localPosition += finalOffset;
                }
            }
        }
    }
}
