/*
 * Any CharacterControl entering this trigger gets EatRocket called on it, and then the pickup
 * destroys itself.
 */
using UnityEngine;

public class PropRocket : MonoBehaviour
{
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        CharacterControl characterControl = other.gameObject.GetComponent<CharacterControl>();
        if (characterControl != null)
        {
            characterControl.EatRocket();
            Destroy(this.gameObject);
        }
    }
}
