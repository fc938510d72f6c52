/*
 * A coin that adds CoinValue to the GameManager's player and then destroys itself. It is collected
 * either on trigger contact with a CharacterControl or by flying to the player. While the player
 * is alive and in magnet time, a coin within 5 horizontal units is latched, and once latched it
 * keeps homing until it is about 0.71 units away.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    private GameManager m_GameManager;

    public int CoinValue = 1;

    /// <summary>
    /// Never cleared once set, so a latched coin keeps flying even after magnet time ends.
    /// </summary>
    bool m_IsNeedMove;

    Vector3 m_PlayerPos;

    Vector3 m_TargetPos;

    Transform m_Mytransform;

    CharacterControl m_CharacterControl;

    Transform m_PlayerTransform;

    float m_Speed = 50F;

    // Use this for initialization
    void Start()
    {
        m_GameManager = GameManager.Instance;
        m_Mytransform = transform;
    }

    void OnTriggerEnter(Collider otherCollider)
    {
        CharacterControl characterControl = otherCollider.gameObject.GetComponent<CharacterControl>();
        if (characterControl != null)
        {
            // Credits the GameManager's player, not necessarily the character that touched the
            // coin.
            m_GameManager.Player.GetComponent<CharacterControl>().EatCoin(CoinValue);
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (m_CharacterControl == null)
        {
            if (m_GameManager.Player != null)
            {
                m_CharacterControl = m_GameManager.Player.GetComponent<CharacterControl>();
                m_PlayerTransform = m_GameManager.Player.transform;
            }
        }
        if (m_CharacterControl != null && m_CharacterControl.IsAlive())
        {
            if (m_CharacterControl.IsInMagnetTime())
            {
                m_PlayerPos = m_PlayerTransform.position;
                // Copies the coin's height so the magnet range is horizontal only; 25 is 5
                // squared.
                m_PlayerPos.y = m_Mytransform.position.y;
                if ((m_PlayerPos - m_Mytransform.position).sqrMagnitude < 25)
                {
                    m_IsNeedMove = true;
                }
            }

            if (m_IsNeedMove)
            {
                // Moves at 50 units per second toward the player's full position, including
                // height.
                m_Mytransform.position = Vector3.MoveTowards(m_Mytransform.position, m_PlayerTransform.position, Time.deltaTime * m_Speed);
                // 0.5 is a squared distance, so the coin is collected within about 0.71 units.
                if ((m_PlayerTransform.position - m_Mytransform.position).sqrMagnitude < 0.5f)
                {
                    m_GameManager.Player.GetComponent<CharacterControl>().EatCoin(CoinValue);
                    Destroy(gameObject);
                }
            }
        }
    }
}
