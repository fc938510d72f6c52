/*
 * Drives the character picker and the end-of-run panel: Awake keeps only one of the two panels
 * active according to GlobalVariables.IsShowPlayerSelect, and Start restores the saved character
 * ID. Four characters sit 3 units apart on the x axis under the Players object. PreviousPlayer and
 * NextPlayer move the ID within 0 to 3 and slide that object with iTween. Character 0 is always
 * available, while character n from 1 to 3 is unlocked once PropKey[n + 3] exists, which
 * PropManager's one-time buys of props 4 to 6 create.
 */
using UnityEngine;

public class RoleManager : MonoBehaviour {

    private GameManager m_GameManager;
    [SerializeField] GameObject PlayerSelectObject;
    [SerializeField] GameObject GameResultObject;

    [SerializeField] UICheckbox[] PlayerSelectCheck;
	[SerializeField] GameObject Button_RunAgain;
	[SerializeField] GameObject Button_Play;

    /// <summary>
    /// PlayerShow and RoleLock come from GameManager in Awake and are shown or hidden by OnEnable
    /// and OnDisable.
    /// </summary>
    private GameObject PlayerShow;
    private GameObject PlayerSelectParent;
    private float CurrentPos;
    /// <summary>
    /// TargetPos is the x the carousel is heading to, which is -3 times the character ID.
    /// </summary>
    private float TargetPos;
    private int CurrentPlayerID;

    private GameObject RoleLock;

    //If game over, this label will be display
    public UILabel PlayerCoinsLabel;
    public UILabel DistanceLabel;
    public UILabel GotCoinsLabel;

    void Awake()
    {
        m_GameManager = Camera.mainCamera.GetComponent<GameManager>(); 
        PlayerShow = m_GameManager.PlayerShow;
        RoleLock = m_GameManager.RoleLock;

        if (GlobalVariables.IsShowPlayerSelect)
        {
            GameResultObject.SetActiveRecursively(false);
        }
        else
        {
            PlayerSelectObject.SetActiveRecursively(false);
        }
    }

    void Start()
    {
        Time.timeScale = 1;
        PlayerSelectParent = m_GameManager.PlayerShow.transform.FindChild("Players").gameObject;

        if (PlayerPrefs.HasKey(GlobalVariables.PlayerSelectedID))
        {
            CurrentPlayerID = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerSelectedID)[0];
        }
        // A saved character whose unlock key is missing falls back to 0; for ID 0 this checks
        // PropKey[3], but the fallback changes nothing then.
        if (!PlayerPrefs.HasKey(m_GameManager.PropKey[3 + CurrentPlayerID]))
        {
            CurrentPlayerID = 0;
        }
        InitPlayerStatus();
        PlayerSelectCheckControl();
    }

    public void ShowResult(int score,int distance,int coin)
    {
        PlayerCoinsLabel.text = score.ToString();
        DistanceLabel.text = distance.ToString();
        GotCoinsLabel.text = coin.ToString();
    }

    void InitPlayerStatus()
    {
        // Skips positioning while the carousel is more than 0.1 away from TargetPos; at Start that
        // means its x is not near 0, the field's default.
        if (Mathf.Abs(TargetPos - PlayerSelectParent.transform.localPosition.x) > 0.1f)
            return;

        // For example, character 2 sits at x = -6.
        TargetPos = CurrentPlayerID * -3;
        PlayerSelectParent.transform.localPosition = new Vector3(CurrentPlayerID * -3,0,0);
    }

    void Slide()
    {
        CurrentPos = PlayerSelectParent.transform.localPosition.x;
        // Stopping the running value tween first keeps repeated taps from stacking slides; the new
        // tween eases over 0.8 seconds and sends each value to ApplySlide.
        iTween.Stop(gameObject, "value");
        iTween.ValueTo(gameObject, iTween.Hash("time", 0.8f, "from", CurrentPos, "to", TargetPos
            , "easetype", iTween.EaseType.easeOutExpo, "onupdate", "ApplySlide"));
    }

    void ApplySlide(float position)
    {
        PlayerSelectParent.transform.localPosition = new Vector3(position, 0, 0);
    }

    void PreviousPlayer()
    {
        // There are four characters, so IDs stay within 0 to 3, and PlayerSelectCheck needs four
        // entries.
        if (CurrentPlayerID < 1)
            return;

        CurrentPlayerID--;
        TargetPos = -3 * CurrentPlayerID;
        Slide();
        PlayerSelectCheckControl();
        // The ID is saved even for a locked character; Start then falls back to 0 on the next
        // load.
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerSelectedID, new int[1] { CurrentPlayerID });
    }

    void NextPlayer()
    {
        if (CurrentPlayerID >= 3)
            return;

        CurrentPlayerID++;
        TargetPos = -3 * CurrentPlayerID;
        Slide();
        PlayerSelectCheckControl();
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerSelectedID, new int[1] { CurrentPlayerID });
    }

    void PlayerSelectCheckControl()
    {
        for(int i = 0; i<4; i++)
        {
            PlayerSelectCheck[i].isChecked = (CurrentPlayerID == i);
            
        }
        // An unlocked character hides the lock and shows the start button of whichever panel is
        // active; a locked one hides both buttons and leaves the saved ID unchanged here.
        if (CurrentPlayerID == 0)
        {
            RoleLock.SetActiveRecursively(false);
            if(GameResultObject.active)
			{
                Button_RunAgain.SetActiveRecursively(true);
			}
			if(PlayerSelectObject.active){
                Button_Play.SetActiveRecursively(true);
			}
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerSelectedID, new int[1] { CurrentPlayerID });
        }
        else if (PlayerPrefs.HasKey(m_GameManager.PropKey[CurrentPlayerID + 3]))
        {
            RoleLock.SetActiveRecursively(false);
			if(GameResultObject.active)
			{
                Button_RunAgain.SetActiveRecursively(true);
			}
			if(PlayerSelectObject.active){
                Button_Play.SetActiveRecursively(true);
			}
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerSelectedID, new int[1] { CurrentPlayerID });
        }
        else
        {
            RoleLock.SetActiveRecursively(true);
            Button_RunAgain.SetActiveRecursively(false);
            Button_Play.SetActiveRecursively(false);
        }
    }

    void OnEnable()
    {
        PlayerShow.SetActiveRecursively(true);
        // On the first enable, OnEnable runs before Start, while PlayerSelectParent is still
        // unset, so the lock is shown until Start calls PlayerSelectCheckControl.
        if (PlayerSelectParent)
            PlayerSelectCheckControl();
        else
            RoleLock.SetActiveRecursively(true);
    }
 
    void OnDisable()
    {
        // Unity's overloaded null test also skips objects already destroyed, as during scene
        // unload.
        if (PlayerShow)
        {
            PlayerShow.SetActiveRecursively(false);
        }
        if (RoleLock)
        {
            RoleLock.SetActiveRecursively(false);
        }
    }
 }
