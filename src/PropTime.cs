/*
 * Any CharacterControl entering this trigger gets EatTimeFunnel called on it, and then the pickup
 * destroys itself.
 */
using UnityEngine;

public class PropTime : MonoBehaviour
{
    void Start()
    {

    }

	void OnTriggerEnter(Collider other)
    {
        CharacterControl characterControl = other.gameObject.GetComponent<CharacterControl>();
        if (characterControl != null)
        {
            characterControl.EatTimeFunnel();
            Destroy(this.gameObject);
        }
    }
}
