using UnityEngine;

/// <summary>
/// While enabled, moves its item towards the character.
/// </summary>
public class MoveToCharacter : MonoBehaviour
{
    public Transform character;
    public float speed = 20f;

    void Update()
    {
        if (character != null)
            transform.position = Vector3.MoveTowards(transform.position, character.position, speed * Time.deltaTime);
    }

    public void Reset()
    {
        character = null;
        enabled = false;
    }
}
