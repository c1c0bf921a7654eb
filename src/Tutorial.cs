/*
 * Serializable description of one tutorial step, holding fields only: when it triggers (time,
 * distance, delay, module), its duration and time scale, the message text, an input area and
 * button name, input and grounding restrictions, a linked tutorial, and repeat, manual
 * deactivation and completion flags.
 */
using UnityEngine;

[System.Serializable]
public class Tutorial
{
    public int tutorialID;
    public Transform obstacleModule;
    public float triggerTime;
    public float triggerDistance;
    public float triggerDelay;
    public float duration = 4;
    public float timeScale = 0.1f;
    public int triggerAfterModule;
    public TutorialType type;

    public string tutorialText = "";
    public bool displayMessage = true;

    //button/swipe area
    public Vector2 offsetFromCenter;
    public float inputRadius;
    public string buttonName;
    public bool ignoreOtherInputs;
    public bool suspendOtherInputs;
    public bool mustBeGrounded;
    public bool mustNotBeDodgingDown;
    public int linkedTutorial = -1;
    public bool repetitive;
    public bool deactivateManually;
    public bool completeOnFail;
    public bool reserved;

    public bool completed;

}
