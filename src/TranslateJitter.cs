/*
 * Shakes an object, in play and edit mode, by replacing its local position every interval seconds
 * with its starting position plus a random offset between min and max on each axis.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TranslateJitter : MonoBehaviour
{
    public float interval = 0.016f;
    public Vector3 min;
    public Vector3 max;

    Vector3 pos;
    float t = 0;
    Vector3 originalPos;
    Transform thisTrans;

    void Start()
    {
        thisTrans = transform;
        originalPos = thisTrans.localPosition;
    }

    void Update()
    {
        t += Time.deltaTime;
        if (t >= interval)
        {
            pos = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));

            thisTrans.localPosition = originalPos + pos;

            // Offsets never build up because each starts from originalPos; resetting to zero drops
            // any time past interval.
            t = 0.0f;
        }
    }

}
