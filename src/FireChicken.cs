using UnityEngine;
public class FireChicken : MonoBehaviour 
{
	public ParticleSystem FireParticle;
	
	private float m_FireTime = 2;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_FireTime > 0)
		{
			m_FireTime -= Time.deltaTime;
			if(m_FireTime <= 0)
			{
				// The timer resets every 2 seconds, toggling emission between 0 and 8 forever.
				m_FireTime = 2;
				if(FireParticle.emissionRate == 0)
				{
					FireParticle.emissionRate = 8;
				}
				else
				{
					FireParticle.emissionRate = 0;
				}
			}
		}
	}
}
