/*
 * Switches the visible menu screen by instantiating one prefab from GUIObjects under GUIParent and
 * destroying whatever was shown before. Each Show method uses a fixed prefab index and also drives
 * the banner ad: the playing screen closes it, the exit screen leaves it alone, and the others
 * show it. Start opens the start screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameGUIManager :MonoBehaviour {

    /// <summary>
    /// Order matters: 0 start, 1 shop, 2 playing, 3 pause, 4 result, 5 exit, 6 rate, 7 state, 8
    /// setting, 9 save-me.
    /// </summary>
    public GameObject[] GUIObjects;
    public Transform GUIParent;

    [SerializeField]
    GameManager m_GameManager;
    [SerializeField]
    AdsManager m_AdsManager;

    public GameObject RateObject;

    List<GameObject> m_InstanceGUIList = new List<GameObject>();

    void Start()
    {
        ShowStart();
    }

    public void ShowStart()
    {
        SetGUIEnable(0);
        m_AdsManager.ShowBottomADs();
    }
    public void ShowShop()
    {
        SetGUIEnable(1);
        m_AdsManager.ShowBottomADs();
    }
    /// <summary>
    /// Returns the new instance so the caller can set it up.
    /// </summary>
    public GameObject ShowPlaying()
    {
        var instance = SetGUIEnable(2);
        m_AdsManager.CloseBannerAdCs();
        return instance;
    }

    public void ShowPause()
    {
        SetGUIEnable(3);
        m_AdsManager.ShowBottomADs();
    }

    public void ShowResult()
    {

        SetGUIEnable(4);
        m_AdsManager.ShowBottomADs();

    }

    public void ShowExit()
    {
        SetGUIEnable(5);
    }

    public void ShowRate()
    {
        SetGUIEnable(6);
        m_AdsManager.ShowBottomADs();
    }
    public void ShowState()
    {
        SetGUIEnable(7);
        m_AdsManager.ShowBottomADs();
    }
    public void ShowSetting()
    {
        SetGUIEnable(8);
        m_AdsManager.ShowBottomADs();
    }

    public GameObject ShowSaveMe()
    {
        var instance = SetGUIEnable(9);
        m_AdsManager.ShowBottomADs();

        
        return instance;
    }
    

    public GameObject SetGUIEnable(int id)
    {
        // Destroy is deferred to the end of the frame, so the old screen stays until then.
        DestroyAllGUIs();
        var instance = GameObject.Instantiate(GUIObjects[id]) as GameObject;
        // Copying the prefab name drops the "(Clone)" suffix Unity adds.
        instance.name = GUIObjects[id].name;
        
        // Assigning parent keeps the world transform, so local position and scale are reset to put
        // the screen at the parent's origin at unit scale.
        instance.transform.parent = GUIParent;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        m_InstanceGUIList.Add(instance);
        return instance;
    }

    public void DestroyAllGUIs()
    {
        foreach(var gui in m_InstanceGUIList)
        {
            Destroy(gui);
        }
        // A new list replaces the old one, because the loop destroys entries but does not remove
        // them.
        m_InstanceGUIList = new List<GameObject>();
    }


    public void ShowGameScore()
    {
        
    }

    public void SetGameScore(int bestscore,int mostcoins,int fdistance,int totalcoins,int totaldis)
    {
        
    }

    public void CoinTextShow(int coinValue)
    {
    }
    public void ShowGameScore(float score)
    {
    }
    public void ShowGameGold(float gold)
    {
    }
    public void ShowGameMeter(float meter)
    {
    }
}
