/*
 * Shows a tutorial guide once per barrier kind, remembered in PlayerPrefs under BarrierNamesKey's
 * name. Every fifth frame, with a living player within 25 units, it compares the player's facing
 * with this object's. If they differ, a visible guide is hidden and marked as seen. Otherwise, the
 * dot product of the facing with the guide-to-player offset decides the result: approaching shows
 * and loops the guide, and passing hides it. Passing more than 2 units beyond the guide marks it
 * as seen.
 */
using UnityEngine;

public class NewPlayerGuide : MonoBehaviour
{
    
	public BarrierNames BarrierNamesKey;
	
	public BarrierDirectTypes BarrierDirectType;
	
    [SerializeField]
    private GameObject m_GuiderGuiObject;

	GameManager m_GameManager;
	
	// Use this for initialization
	void Start () 
	{	
		m_GameManager = Camera.main.GetComponent<GameManager>();
	}
	
	/// <summary>
	/// The value is stored as a one-element int array through PlayerPrefsX; a missing key reads as
	/// 0, meaning not yet seen.
	/// </summary>
	private int GetPlayerPrefsValue(string barrierNames)
	{
		if(PlayerPrefs.HasKey(barrierNames))
		{
			return PlayerPrefsX.GetIntArray(barrierNames)[0];
		}
		else
		{
			return 0;
		}
	}
	
	private void SetPlayerPrefsValue(string barrierName,int value)
	{
		PlayerPrefsX.SetIntArray(barrierName,new int[]{value});
	}
	
	Vector3 playerForward;
	
	Vector3 guideForward;
	
	Vector3 toOther;
	
	float dotValue;
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.frameCount % 5 == 0)
		{
			if(m_GameManager.Player != null && m_GameManager.Player.GetComponent<CharacterControl>().IsAlive())
			{
				if(GetPlayerPrefsValue(BarrierNamesKey.ToString()) == 0)
				{
					if((m_GameManager.Player.transform.position - transform.position).magnitude < 25)
					{
						playerForward = m_GameManager.Player.transform.TransformDirection(Vector3.forward);
						guideForward = transform.TransformDirection(Vector3.forward);
						// Both vectors are unit length, so a difference above 0.1 means they point
						// more than about 5.7 degrees apart.
						if((playerForward - guideForward).magnitude > 0.1f)
						{
							if(m_GuiderGuiObject.active)
							{
								m_GuiderGuiObject.SetActiveRecursively(false);
								SetPlayerPrefsValue(BarrierNamesKey.ToString(),1);
							}
							return;
						}
						toOther = m_GameManager.Player.transform.position - transform.position;
			    	
						dotValue = Vector3.Dot(playerForward, toOther);
			    		
						// A negative dot means the player is still short of the guide along the
						// facing; values between -0.1 and 0 change nothing.
						if(dotValue < -0.1f)
						{
							ShowOrHideGuider(m_GuiderGuiObject, true);
							m_GuiderGuiObject.animation.wrapMode = WrapMode.Loop ;
						}
						if(dotValue > 0)
						{
							ShowOrHideGuider(m_GuiderGuiObject, false);
						}
						if(dotValue > 2)
						{
							SetPlayerPrefsValue(BarrierNamesKey.ToString(),1);
						}
					}
				}
			}
			else
			{
				// A missing or dead player hides the guide without marking it as seen.
				if(m_GuiderGuiObject.active)
				{
					m_GuiderGuiObject.SetActiveRecursively(false);
				}
			}
		}
	}
	
	private void ShowOrHideGuider(GameObject guiderGuiObject,bool showOrHide)
	{
		if(showOrHide)
		{
			if(!guiderGuiObject.active)
			{
				guiderGuiObject.SetActiveRecursively(true);
			}
		}
		else
		{
			if(guiderGuiObject.active)
			{
				guiderGuiObject.SetActiveRecursively(false);
			}
		}
	}
	
}
