/*
 * Fills the pause screen labels once, on Start, with the player's score and meters truncated to
 * whole numbers, plus the coin count; the labels are not refreshed afterwards.
 */
using UnityEngine;

public class PauseShow : MonoBehaviour
{
    public UILabel PlayerCoinsLabel;

    public UILabel DistanceLabel;

    public UILabel GotCoinsLabel;

    private GameManager m_GameManager;
    // Use this for initialization
    void Start()
    {
        m_GameManager = Camera.mainCamera.GetComponent<GameManager>();

        CharacterControl characterControl = m_GameManager.Player.GetComponent<CharacterControl>();

        PlayerCoinsLabel.text = "" + (int)characterControl.CurrentScores;

        DistanceLabel.text = "" + (int)characterControl.CurrentMeters;

        GotCoinsLabel.text = "" + characterControl.CurrentCoins;
    }
}
