/*
 * Counts down RestTime seconds and shows the fraction left on TimeSlider. It then reports the
 * values given to SetCoins to GameManager.GameResultAction and destroys itself.
 */
using UnityEngine;

public class SaveMe : MonoBehaviour {

    public UISlider TimeSlider;
    public UILabel SavePriceLabel;

    public int RestTime = 5;

    private float m_StartTime;
    private float m_LeftTime;
    private GameManager m_GameManager;

    private int m_score;
    private int m_distance;
    private int m_coin;
    // Use this for initialization
    void Start () {
        m_StartTime = Time.time;
        m_LeftTime = RestTime;
        m_GameManager = Camera.mainCamera.GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
        if (m_LeftTime > 0)
        {
            // For example, RestTime 5 with 2 seconds elapsed leaves 3 seconds and a slider of 0.6;
            // the result is reported on the frame after the value reaches 0 or below.
            m_LeftTime = RestTime - Time.time + m_StartTime;
            TimeSlider.sliderValue = m_LeftTime / RestTime;
        }
        else
        {
            Debug.Log("Time Up!");
            m_GameManager.GameResultAction(m_score, m_distance, m_coin);
            Destroy(gameObject);
        }
	}

    /// <summary>
    /// Must be called before the countdown ends, or zeros are reported.
    /// </summary>
    public void SetCoins(int score, int distance, int coin)
    {
        m_score = score;
        m_distance = distance;
        m_coin = coin;
    }
}
