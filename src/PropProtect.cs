/*
 * Any CharacterControl entering this trigger gets EatProtection called on it, and then the pickup
 * destroys itself.
 */
using UnityEngine;

public class PropProtect : MonoBehaviour
{
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        CharacterControl characterControl = other.gameObject.GetComponent<CharacterControl>();
        if (characterControl != null)
        {
            characterControl.EatProtection();
            Destroy(this.gameObject);
        }
    }
}
