/*
 * Updates the in-game HUD each frame: the score and coin labels, a tiered coin progress bar with a
 * multiplier label, and a one-off popup for each distance milestone. SetLevel picks the tier from
 * the coin count. SetSlider then, only when the tier changes, sums the earlier tiers' widths and
 * shows just that tier's slider object. StartCount disables the pause button and starts a
 * countdown child.
 */
using UnityEngine;

public class PlayingShow : MonoBehaviour
{
    public GameObject CountDownTimer;

    public GameObject[] SliderObjects;

    public UILabel ScoreText;

    public UILabel GoldText;

    public UISlider[] CoinSlider;

    public UISprite PropSprite;

    public UILabel CoinMultipleLabel;

    private CharacterControl m_CharacterControl;

    private GameManager m_GameManager;

    private int m_CurrentCoin;

    public int[] CoinLevel;

    public int[] CoinLevelSet;

    public string[] MutipleString;

    /// <summary>
    /// -1 never matches a real tier, so SetSlider initialises on the first Update.
    /// </summary>
    private int OldLevel = -1;
    private int CurrentLevel;
    private int m_MinusNum;

    public GameObject MeterText;

    public BoxCollider Button_PauseCollider;
    // Use this for initialization
    void Start()
    {
        m_GameManager = Camera.mainCamera.GetComponent<GameManager>();
        m_CharacterControl = m_GameManager.Player.GetComponent<CharacterControl>();

        foreach (GameObject obj in SliderObjects)
        {
            obj.SetActiveRecursively(false);
        }

        PropSprite.gameObject.SetActiveRecursively(false);
    }

    void Update()
    {
        ScoreText.text = "" + (int)m_CharacterControl.CurrentScores;

        m_CurrentCoin = m_CharacterControl.CurrentCoins;

        GoldText.text = "" + m_CurrentCoin;



        SetLevel();
        SetSlider();

        CoinMultipleLabel.text = MutipleString[OldLevel];
        // Fill is coins into the current tier over that tier's width. For example, with CoinLevel
        // {50, 100} and 80 coins in tier 1, m_MinusNum is 50 and the fill is (80-50)/100 = 0.3.
        CoinSlider[OldLevel].sliderValue = (float)(m_CurrentCoin - m_MinusNum) / CoinLevel[OldLevel];

        // Each milestone shows once; advancing CurrentAchiLevel moves the check to the next
        // distance, at most one per frame.
        if (!m_GameManager.DistanceAchievementShow[m_GameManager.CurrentAchiLevel] && m_CharacterControl.CurrentMeters >= m_GameManager.DistanceAchievement[m_GameManager.CurrentAchiLevel])
        {
            m_GameManager.DistanceAchievementShow[m_GameManager.CurrentAchiLevel] = true;
            MeterText.GetComponent<UILabel>().text = m_GameManager.DistanceAchievement[m_GameManager.CurrentAchiLevel] + "M";
            MeterText.animation.Play();
            m_GameManager.CurrentAchiLevel++;
        }

    }

    void SetLevel()
    {
        // When the coins exceed CoinLevelSet[3], no tier matches and CurrentLevel keeps its last
        // value.
        for (int i = 0; i < 4; i++)
        {
            if (m_CurrentCoin <= CoinLevelSet[i])
            {
                CurrentLevel = i;
                break;
            }
        }
    }

    void SetSlider()
    {
        if (OldLevel != CurrentLevel)
        {
            OldLevel = CurrentLevel;

            m_MinusNum = 0;

            for (int i = 0; i < OldLevel; i++)
            {
                // Adds up the coins needed to fill all earlier tiers, which Update subtracts to
                // find progress within the current tier.
                m_MinusNum += CoinLevel[i];
            }

            foreach (GameObject obj in SliderObjects)
            {
                obj.SetActiveRecursively(false);
            }
            SliderObjects[OldLevel].SetActiveRecursively(true);
        }
    }

    public void StartCount(string target, string functionName)
    {
        Button_PauseCollider.enabled = false;
        GameObject theTimer = Instantiate(CountDownTimer) as GameObject;
        theTimer.transform.parent = transform;
        theTimer.transform.localPosition = new Vector3(2.95f, 0, 0);
        theTimer.transform.localScale = new Vector3(60, 60, 1);
        theTimer.GetComponent<TimeCountDownAction>().StartCount(target, functionName);
    }
}
