/*
 * A message's text, anchors, screen position, duration, colour, size and drift. GameMessageManager
 * keys messages by this object and reads only its text and duration.
 */
using UnityEngine;

public class GameMessage
{
    public string text;
    public GameMessageAnchor creationAt;
    public GameMessageAnchor anchorPoint;
    public ScreenPosition screenPosition;
    public Vector3 creationAtPoint;
    public float duration;
    public Color textColor;
    public float textCharacterSize;
    public Vector3 moveOffset;
}
