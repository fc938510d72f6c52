/*
 * Runs the shop's prop upgrades and purchases on top of saved data: Start loads the prop table
 * from an XML resource and finds the GameManager, and Shop.Start later hands over the UI widgets
 * before calling PropInfoInit. Props 0 to 3 can be upgraded to level 5, and props 4 to 6 are
 * one-time buys. Each prop stores its level as a one-element int array in PlayerPrefs under
 * GameManager.PropKey[id]. Buying reads and spends the coin total through GameManager and redraws
 * the matching row, while GetPropTime turns a stored level into a duration.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class PropManager : MonoBehaviour {

    /// <summary>
    /// Assigned by Shop.Start rather than the inspector; PropSlider and PropPriceText need entries
    /// for props 0 to 3, and PropInfoText needs entries for props 0 to 6.
    /// </summary>
    [HideInInspector]
    public UISlider[] PropSlider;
    [HideInInspector]
    public UILabel[] PropPriceText;
    [HideInInspector]
    public UILabel[] PropInfoText;
    /// <summary>
    /// Indexed by propID - 4, so entry 0 belongs to prop 4; each button's parent must hold children
    /// named MoneyLabel and the gold sprite.
    /// </summary>
    [HideInInspector]
    public GameObject[] ButtonBuyObject;
    public UILabel CoinText;
    /// <summary>
    /// One entry per XML element in document order, so an entry's position is its prop ID;
    /// PropInfoInit needs seven entries.
    /// </summary>
    public List<Prop> GamePropConfig;
    public GameGUIManager m_GUIManager;
    private GameManager m_GameManager;

    void Start()
    {
        GamePropConfig = GetPropsConfig("PropsConfig");

        m_GameManager = Camera.mainCamera.GetComponent<GameManager>();
        
    }

    public void PropInfoInit()
    {
        // Upgradable rows show the price of the next level, Price[level], and a slider of 0.2 per
        // level; for example, stored level 2 gives Price[2] and 0.4, while level 5 gives MAX and a
        // full slider.
        for (int i = 0; i < 4; i++)
        {
            int level = 0;
            int price = 0;
            if (PlayerPrefs.HasKey(m_GameManager.PropKey[i]))
            {
                level = PlayerPrefsX.GetIntArray(m_GameManager.PropKey[i])[0];
                if (level < 5)
                {
                    price = GamePropConfig[i].Price[level];
                }
            }
            else
            {
                // With no saved key the level stays 0, so the first-level price and an empty
                // slider are shown.
                price = GamePropConfig[i].Price[0];
            }

            if (level < 5)
            {
                SetNormalPropStatus(i, 0.2f * level, price.ToString(),(level==0)?false:true,GamePropConfig);
            }
            else
            {
                SetNormalPropStatus(i, 0.2f * level, "MAX", (level == 0) ? false : true, GamePropConfig);
            }
        }

        // Props 4 to 6 have no levels, only owned or not owned.
        for (int i = 4; i < 7; i++)
        {
            SetPlayerPropStatus(i, GamePropConfig);
        }
    }

    /// <summary>
    /// Raises an upgradable prop by one level, up to level 5, if the coins allow it.
    /// </summary>
    public void BuyNormalPropsAction(int propID)
    {
        bool canLevelup = false;
        int level = 0;
        bool isFirstBuy = false;
        int price = 0;

        int coin = 0;
        if (PlayerPrefs.HasKey(m_GameManager.PlayerCoinKey))
        {
            coin = m_GameManager.GetPlayerTotalCoin();
        }

        // level is still 0 here, so this first check compares the coin total with the first-level
        // price, whatever the saved level is.
        price = GamePropConfig[propID].Price[level];
        if (coin < price)
        {
            Debug.Log("Not Enough Money! ");
            return;
        }

        if (PlayerPrefs.HasKey(m_GameManager.PropKey[propID]))
        {
            level = PlayerPrefsX.GetIntArray(m_GameManager.PropKey[propID])[0];
            Debug.LogWarning("level" + level);
            // A saved level of 5 skips the upgrade and leaves canLevelup false, so nothing is
            // charged; for example, level 2 with 500 coins and a Price[2] of 300 becomes level 3
            // and leaves 200 coins.
            if (level <= 4)
            {
                price = GamePropConfig[propID].Price[level];
                if (coin >= price)
                {
                    level++;
                    canLevelup = true;
                }
            }
        }
        else
        {
            // On a first purchase, level 1 is bought at Price[0].
            price = GamePropConfig[propID].Price[level];
            isFirstBuy = true;
            canLevelup = true;
            level = 1;
        }

        // The level is written back even when it did not change.
        PlayerPrefsX.SetIntArray(m_GameManager.PropKey[propID], new int[] { level });

        // The new total is saved through GameManager and shown in the GUI only when an upgrade
        // actually happened.
        if (canLevelup && coin >= price)
        {
            coin -= price;
            m_GameManager.SetPlayerTotalCoin(coin);
            m_GUIManager.CoinTextShow(coin);
        }

        // After buying, the row shows the next level's price, or MAX once level 5 is reached.
        if (level < 5)
        {
            price = GamePropConfig[propID].Price[level];
            SetNormalPropStatus(propID, 0.2f * level, price.ToString(), isFirstBuy, GamePropConfig);
        }
        else
        {
            SetNormalPropStatus(propID, 0.2f * level, "MAX", isFirstBuy, GamePropConfig);
        }

        CoinText.text = m_GameManager.GetPlayerTotalCoin().ToString();
    }

    /// <summary>
    /// Charges Price[0] and stores level 1 only if the prop is not owned yet and the coins suffice;
    /// otherwise nothing changes.
    /// </summary>
    public void BuyPlayerPropsAction(int propID)
    {
        int coin = 0;
        if (PlayerPrefs.HasKey(m_GameManager.PlayerCoinKey))
        {
            coin = m_GameManager.GetPlayerTotalCoin();
        }
        int price = GamePropConfig[propID].Price[0];
        if (!PlayerPrefs.HasKey(m_GameManager.PropKey[propID]))
        {
            if (coin >= price)
            {
                coin -= price;
                PlayerPrefsX.SetIntArray(m_GameManager.PropKey[propID], new int[] { 1 });
                m_GameManager.SetPlayerTotalCoin(coin);
                m_GUIManager.CoinTextShow(coin);
                SetPlayerPropStatus(propID, GamePropConfig);
                CoinText.text = m_GameManager.GetPlayerTotalCoin().ToString();
            }

        }
    }

    //Child Game Prop Buttons
    private void BuyProp0()
    {
        Debug.Log("BuyProp0");
        BuyNormalPropsAction(0);
    }
    private void BuyProp1()
    {
        BuyNormalPropsAction(1);
    }
    private void BuyProp2()
    {
        BuyNormalPropsAction(2);
    }
    private void BuyProp3()
    {
        BuyNormalPropsAction(3);
    }

    //Child Player Prop Buttons
    private void BuyProp4()
    {
        BuyPlayerPropsAction(4);
    }
    private void BuyProp5()
    {
        BuyPlayerPropsAction(5);
    }
    private void BuyProp6()
    {
        BuyPlayerPropsAction(6);
    }


    /// <summary>
    /// Builds one Prop per child element of the XML root, loaded from Resources under XML/.
    /// </summary>
    List<Prop> GetPropsConfig(string xml)
    {
        List<Prop> props = new List<Prop>();
        TextAsset xmlText = (TextAsset)Resources.Load("XML/" + xml, typeof(TextAsset));
        XmlDocument doc = new XmlDocument();
        // A null XmlResolver stops the parser from fetching external resources the XML refers to.
        doc.XmlResolver = null;
        doc.LoadXml(xmlText.text);
        foreach (XmlElement data in doc.DocumentElement)
        {
            Prop newProp = new Prop();
            newProp.Name = data.Attributes["name"].Value;

            // time and price are pipe-separated lists, and only the first five parts are used; for
            // example, 100|200|400|800|1600 gives Price[0] = 100 up to Price[4] = 1600. Fewer than
            // five parts throws IndexOutOfRangeException, and a non-number throws FormatException.
            string[] timeString = data.Attributes["time"].Value.Split('|');
            newProp.Time = new int[5];
            for (int i = 0; i <5; i++ )
            newProp.Time[i] = int.Parse(timeString[i]);

            string[] priceString = data.Attributes["price"].Value.Split('|');
            newProp.Price = new int[5];
            for (int i = 0; i < 5; i++)
                newProp.Price[i] = int.Parse(priceString[i]);

            // Info holds the text placed before and after the duration in a row's description.
            newProp.Info = new string[2];
            newProp.Info[0] = data.Attributes["info0"].Value;
            newProp.Info[1] = data.Attributes["info1"].Value;

            props.Add(newProp);
        }
        return props;
    }

    /// <summary>
    /// The description uses the next level's duration, Time[level], so level 2 shows Time[2], level
    /// 5 shows the last entry Time[4], and level 0 leaves the text unchanged.
    /// </summary>
    public void SetNormalPropStatus(int propID, float sliderValue, string price, bool isFirstBuy, List<Prop> GamePropConfig)
    {
        PropSlider[propID].sliderValue = sliderValue;
        PropPriceText[propID].text = price;
        if (PlayerPrefs.HasKey(m_GameManager.PropKey[propID]))
        {
            int level = PlayerPrefsX.GetIntArray(m_GameManager.PropKey[propID])[0];
            if (level > 0 && level <= 4)
            {
                PropInfoText[propID].text = GamePropConfig[propID].Info[0] + GamePropConfig[propID].Time[level] + " " + GamePropConfig[propID].Info[1];
            }
            else if (level == 5)
            {
                PropInfoText[propID].text = GamePropConfig[propID].Info[0] + GamePropConfig[propID].Time[4] + " " + GamePropConfig[propID].Info[1];
            }
        }
    }

    /// <summary>
    /// Owned props get their description moved, scaled and widened, and their buy button, price
    /// label and coin sprite are hidden; unowned props only show Price[0] on the price label.
    /// </summary>
    public void SetPlayerPropStatus(int propID, List<Prop> GamePropConfig)
    {
        if (PlayerPrefs.HasKey(m_GameManager.PropKey[propID]))
        {
            PropInfoText[propID].text = GamePropConfig[propID].Info[0];
            PropInfoText[propID].transform.localPosition = new Vector3(-100,0,-10);
            PropInfoText[propID].transform.localScale = new Vector3(30,30,0);
            PropInfoText[propID].lineWidth = 300;
            ButtonBuyObject[propID - 4].SetActiveRecursively(false);
            ButtonBuyObject[propID - 4].transform.parent.FindChild("MoneyLabel").gameObject.SetActiveRecursively(false);
            ButtonBuyObject[propID - 4].transform.parent.FindChild("Sprite (UI_Shop_Goldsmall)").gameObject.SetActiveRecursively(false);
        }
        else
        {
            ButtonBuyObject[propID - 4].transform.parent.FindChild("MoneyLabel").GetComponent<UILabel>().text = GamePropConfig[propID].Price[0].ToString();
        }
    }

    /// <summary>
    /// The PropType value is used as the prop ID, and stored levels 1 to 5 map to Time[0] to
    /// Time[4]; a prop never bought gives 0.
    /// </summary>
    public int GetPropTime(PropType type)
    {
        int propID = (int)type;
        int time = 0;
        if (PlayerPrefs.HasKey(m_GameManager.PropKey[propID]))
        {
            int level = PlayerPrefsX.GetIntArray(m_GameManager.PropKey[propID])[0];
            time = GamePropConfig[propID].Time[level - 1];
        }
        return time;
    }
}
