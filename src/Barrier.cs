/*
 * Lets a living character that touches this obstacle take a hit by calling HitBarrier with
 * DeadType. Contact can come through a trigger collider or a particle collision. When BarrierType
 * is 1, a gliding character passes unharmed.
 */
using UnityEngine;

public class Barrier : MonoBehaviour
{
    public int BarrierType;
    public int DeadType;
	
	/// <summary>
	/// Set on the first particle collision with a living character, even when a glide then skips
	/// the hit, so later particle collisions never hit; the trigger path ignores this flag.
	/// </summary>
	private bool m_IsHit;
	
	// Use this for initialization
	void Start () 
	{
	}
	
    void OnTriggerEnter(Collider other)
    {
        CharacterControl characterControl = other.gameObject.GetComponent<CharacterControl>();
        if (characterControl != null && characterControl.IsAlive())
        {
            if (BarrierType == 1 && characterControl.IsGlide())
            {
                return;
            }

            characterControl.HitBarrier(DeadType);
        }
    }
    void OnParticleCollision(GameObject other)
    {
        if (!m_IsHit)
        {
            CharacterControl characterControl = other.GetComponent<CharacterControl>();
            if (characterControl != null && characterControl.IsAlive())
            {
				m_IsHit = true;
                if (BarrierType == 1 && characterControl.IsGlide())
                {
                    return;
                }
                
                characterControl.HitBarrier(DeadType);
            }
        }
    }
}
