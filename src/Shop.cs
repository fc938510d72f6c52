/*
 * Hands its shop widgets to the shared PropManager, which it gets from GameManager in Awake. It
 * then shows the saved coin total, or 0 when none is saved, and calls PropInfoInit. The widgets
 * must be assigned first, because PropInfoInit writes into them.
 */
using UnityEngine;

public class Shop : MonoBehaviour {
    private GameManager m_GameManager;
    private PropManager m_PropManager;

    public UISlider[] PropSlider;
    public UILabel[] PropPriceText;
    public UILabel[] PropInfoText;
    public GameObject[] ButtonBuyObject;
    public UILabel CoinText;
    void Awake()
    {
        m_GameManager = Camera.mainCamera.GetComponent<GameManager>();
        m_PropManager = m_GameManager.m_PropManager;
    }

    void Start()
    {
        m_PropManager.PropSlider = PropSlider;
        m_PropManager.PropPriceText = PropPriceText;
        m_PropManager.PropInfoText = PropInfoText;
        m_PropManager.ButtonBuyObject = ButtonBuyObject;
        m_PropManager.CoinText = CoinText;

        int coin = 0;
        if (PlayerPrefs.HasKey(m_GameManager.PlayerCoinKey))
        {
            coin = m_GameManager.GetPlayerTotalCoin();
        }
        CoinText.text = coin.ToString();
        m_PropManager.PropInfoInit();
    }

	
}
