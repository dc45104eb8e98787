/*
 * Jitters this object's position and rotation around a saved origin while shake_intensity is
 * positive. The intensity drops by shake_decay each frame until it runs out, and then the saved
 * rotation is restored. ShakeCamera records the origin and restarts the shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private Vector3 originPosition;
    private Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;
    // Update is called once per frame
    void Update()
    {

        if (shake_intensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            transform.rotation = new Quaternion(
            originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            // With the values ShakeCamera sets, 0.03 drops by 0.01 per frame, which gives about
            // three shaken frames. The position is not put back at the end.
            shake_intensity -= shake_decay;
            if (shake_intensity <= 0)
            {
                transform.rotation = originRotation;
            }
        }
    }

    public void ShakeCamera()
    {
        // The position is saved again on every call, so a new shake centres on wherever the object
        // is now.
        originPosition = transform.position;
        // A shake that is still running keeps the rotation it will go back to.
        if (shake_intensity <= 0)
        {
            originRotation = transform.rotation;
        }
        shake_intensity = 0.03f;
        shake_decay = 0.01f;

    }
}
