/*
 * Jitters the object's position and rotation around the pose it had when Shake was called, with
 * the jitter shrinking each frame. Shake sets intensity 0.1 and decay 0.002, so Update adds noise
 * for about 50 frames (0.1 / 0.002).
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    Vector3 originPosition;
    Quaternion originRotation;
    float shake_decay;
    float shake_intensity;

    void Update()
    {
        if (shake_intensity > 0)
        {
            transform.position = originPosition +  Random.insideUnitSphere * shake_intensity;
            // Noise is added to the start rotation's quaternion components, at a tenth of the intensity.
            transform.rotation = new Quaternion(
            originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .1f,

    originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .1f,

    originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .1f,

    originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .1f);

            // Decay is per frame, not per second, so the shake lasts longer in seconds at a lower
            // frame rate.
            shake_intensity -= shake_decay;
        }
    }

    public void Shake()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = .1f;
        shake_decay = 0.002f;
    }


}
