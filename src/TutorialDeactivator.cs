/*
 * Finds the TutorialManager by tag in Start when none is assigned.
 */
using UnityEngine;

public class TutorialDeactivator : MonoBehaviour
{
    public TutorialManager tutorialManager;

    void Start()
    {
        if (tutorialManager == null)
        {
            tutorialManager = GameObject.FindGameObjectWithTag("TutorialManager").GetComponent<TutorialManager>();
        }
    }
}
