/*
 * Any CharacterControl entering this trigger gets EatMagnet called on it, and then the pickup
 * destroys itself.
 */
using UnityEngine;

public class PropMagnet : MonoBehaviour
{
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        CharacterControl characterControl = other.gameObject.GetComponent<CharacterControl>();
        if (characterControl != null)
        {
            characterControl.EatMagnet();
            Destroy(this.gameObject);
        }
    }
}
