/*
 * Runs the game's session flow as a scene singleton. Awake seeds the stored coin balance from a
 * default XML config on first launch and loads the coin, barrier and prop prefabs into AllBarrier.
 * A run goes through GameInit, which resets the player variables, camera and roads, and then
 * GameStart, which spawns the selected character, plays the intro camera animation and hands the
 * camera to the player. Save-me offers, pause, shop and rating screens switch GUI panels and show
 * ads. Coins and stats are stored in PlayerPrefs as one-element int arrays through PlayerPrefsX.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class GameManager : MonoBehaviour
{
    public string[] PropKey;

    /// <summary>
    /// PlayerPrefs key holding the coin balance as a one-element int array; GetPlayerTotalCoin
    /// reads element 0 and SetPlayerTotalCoin rewrites the whole array.
    /// </summary>
    public string PlayerCoinKey;           //玩家的金币数

    public FingerEvent MobileInput;

    public GameAudioControler GameAudioManager;  //音乐管理
    public GameGUIManager m_GUIManager;    //GUI管理

    [SerializeField]
    private RoadManager m_RoadManager;    //路管理
    public PropManager  m_PropManager;    //道具管理

    [HideInInspector]
    public GameObject Player;                 //玩家 
    public GameObject RoleLock;               //锁住角色
    public GameObject PlayerShow;
    public GameObject[] AllCharacter;         //所有角色

    /// <summary>
    /// GameInit overwrites its speeds and replaces each nested object with a fresh instance at the
    /// start of every run.
    /// </summary>
    public PlayerVar PlayerVarManager;              //玩家儿子管理

    public Material WudiMaterial;                //保护罩的材质

    [SerializeField]
    private GameObject CoinFlyOjbect;             //金币飞到预设
    [SerializeField]
    private AdsManager m_AdsManager;              //广告管理器
    private PlayingShow m_PlayingShow;
    public bool IsRoleToStroe;

    public GameObject MonsterObj;//怪物

    /// <summary>
    /// Assigned in Awake, so Instance is null until this component has awoken.
    /// </summary>
    private static GameManager m_GameManager;
	
	[HideInInspector]
	public BarrierObjects AllBarrier = new BarrierObjects();
	
    public static GameManager Instance
    {
        get
        {
            return m_GameManager;
        }
    }

    public int CurrentPlayerID;     ////当前玩家的id

    /// <summary>
    /// Number of save-me offers in the current run. IEGameStart resets it, ShowSaveMe raises it,
    /// and SaveMeAction reads it to pick the price.
    /// </summary>
    private int m_SaveTimes;
    /// <summary>
    /// True while the intro camera animation plays; GamePause returns early while it is set, so the
    /// game cannot be paused before the camera follows the player.
    /// </summary>
    private bool m_IsPlayingCameraAni;
    /// <summary>
    /// 玩家这一局运行的次数
    /// </summary>
    private int m_PlayTimeCount;

    public float[] DistanceAchievement;//里程碑
    /// <summary>
    /// GameInit sets every entry to false and CurrentAchiLevel to 0 at the start of each run.
    /// </summary>
    public bool[] DistanceAchievementShow;//里程碑

    public int CurrentAchiLevel;//当前的里程碑等级
	
	// Use this for initialization
    void Awake()
    {
        // Assigned before any other work, so Instance is available to other components once this
        // Awake has run.
        m_GameManager = this;
		
		// The coin key is only seeded when it is missing, so an existing balance is never
		// overwritten here.
		if (PlayerPrefs.HasKey(PlayerCoinKey))
        {
			
        }
        else
        {
            // Resources.Load returns null when the asset is absent. The exception from reading
            // defaultCfg.text is then caught below and only logged, which leaves the coin key
            // unset.
            TextAsset defaultCfg = (TextAsset)Resources.Load("XML/DefaultPlayerConfig", typeof(TextAsset));

            try
            {
                XmlDocument doc = new XmlDocument();
               doc.LoadXml(defaultCfg.text);
              
                    // Each child of the root element writes its defaultCoin value to the coin key,
                    // so with several children the last one wins. A missing attribute, a
                    // non-integer value or a non-element child throws, and the exception is caught
                    // and logged below.
                    foreach (XmlNode node in doc.DocumentElement)
                    {
                        XmlElement ele = (XmlElement)node;
                        int coin = int.Parse(ele.Attributes["defaultCoin"].Value);

                        PlayerPrefsX.SetIntArray(PlayerCoinKey, new int[] { coin });

                    }
                
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }
		
		// Prefabs are loaded once per scene; a path that fails to load leaves its field null
		// because of the as cast.
		AllBarrier.Pre_JumpCoins = Resources.Load("Coins/CoinsJump_10") as GameObject;
        AllBarrier.Pre_StraightCoins = Resources.Load("Coins/Coins_10") as GameObject;
        AllBarrier.Pre_CurveCoins = Resources.Load("Coins/Coins_15S") as GameObject;

        AllBarrier.Pre_Fence = Resources.Load("Barriers/Barrier_Fence") as GameObject;
        AllBarrier.Pre_FireChicken = Resources.Load("Barriers/Barrier_FireChicken") as GameObject;
        AllBarrier.Pre_Furnace = Resources.Load("Barriers/Barrier_Furnace") as GameObject;
        AllBarrier.Pre_Hammer = Resources.Load("Barriers/Barrier_Hammer") as GameObject;
        AllBarrier.Pre_Magma = Resources.Load("Barriers/Barrier_Magma") as GameObject;
        AllBarrier.Pre_Pillars = Resources.Load("Barriers/Barrier_Pillars") as GameObject;
        AllBarrier.Pre_Sickle = Resources.Load("Barriers/Barrier_Sickle") as GameObject;
        AllBarrier.Pre_Spiked = Resources.Load("Barriers/Barrier_Spiked") as GameObject;

        AllBarrier.Pre_Magnet = Resources.Load("Props/Item_Citie") as GameObject;
        AllBarrier.Pre_Jiasu = Resources.Load("Props/Item_Jiasu") as GameObject;
        AllBarrier.Pre_TimeFunnel = Resources.Load("Props/Item_Loudou") as GameObject;
        AllBarrier.Pre_Protection = Resources.Load("Props/Item_Wudi") as GameObject;
    }
	
	
    void Start()
    {
        // Creates any missing stat keys before a run can end, which UpdateGameStats depends on.
        InitGameStats();
        m_AdsManager.ShowFullScreenADs("gamestart");
		
		Debug.Log(GetPropTime(PropType.保护罩));
		Debug.Log(GetPropTime(PropType.火箭));
    }
	
	
    public void GameInit()
    {

        // Removes the character from the previous run, so RunAgain and ShowMainMenu do not leave
        // two players in the scene.
        if (Player != null)
        {
            Destroy(Player);
            Player = null;
        }
        CurrentAchiLevel = 0;
        for (int i = 0; i < DistanceAchievementShow.Length; i++)
        {
            DistanceAchievementShow[i] = false;
        }

        // Fixed pose for the menu camera; the intro animation and then SmoothFollow take over in
        // IEGameStart.
        Camera.mainCamera.transform.position = new Vector3(-11f, 6.7f, -8.9f);
        Quaternion rotation = new Quaternion();
        rotation.eulerAngles = new Vector3(28.6f, 150, 0);
        Camera.mainCamera.transform.rotation = rotation;

        // 13 replaces PlayerVar's field default of 10 on every run.
        PlayerVarManager.MoveSpeed = 13f;
        PlayerVarManager.HorizontalSpeed = 10;
        //3 经典路线
        PlayerVarManager.LastAttackTime = -50;
        PlayerVarManager.AttackTimeOut = 2;
        //4 跳跃滑翔
        PlayerVarManager.JumpGlideVar = new JumpGlideVar();
        //5角落角色
        PlayerVarManager.CornerVariable = new CornerVariables();
        //7 车加速
        PlayerVarManager.AccelerVar = new AccelerVar();
        //8 塔桥
        PlayerVarManager.SlowVar = new SlowVar();
        //9 清李路线
        PlayerVarManager.ScoreAddRate = 100;
        //吸金
        PlayerVarManager.MagnetVar = new MagnetVar();
        //保护
        PlayerVarManager.ProtectVar = new ProtectVar();

        PlayerVarManager.TurnVar = new TurnVar();

        Camera.main.GetComponent<SmoothFollow>().isJump= false;

        m_RoadManager.InitRoads();
    }


    /// <summary>
    /// 游戏开删动逻辑
    /// </summary>
    private void GameStart()
    {
        StartCoroutine(IEGameStart());
    }
    /// <summary>
    /// 游戏开始协程
    /// </summary>
    /// <returns></returns>
    private IEnumerator IEGameStart()
    {
        m_SaveTimes  = 0;
        // Must be read before InstantiatePlayer, which uses it as the index into AllCharacter.
        CurrentPlayerID = GetCurrentPlayerID();
        GameAudioManager.CurrentPlayerID = CurrentPlayerID;
        GlobalVariables.IsShowPlayerSelect = false;
        m_PlayingShow = m_GUIManager.ShowPlaying().GetComponent<PlayingShow>();
        // Index 1 of BackGroundAudioClip is the clip used during play.
        BackGroundMusicSet(1);
        InstantiatePlayer();
        m_IsPlayingCameraAni = true;
        // Waits exactly the clip length, so the follow target is attached only after the animation
        // has ended.
        float time = Camera.mainCamera.animation.GetClip("Camera Animation").length;
        Camera.mainCamera.animation.Play();
        yield return new WaitForSeconds(time);
        m_IsPlayingCameraAni = false;
        Camera.mainCamera.GetComponent<SmoothFollow>().target = Player.transform;
    }

    private void ShowPlayerSelect()
    {
        GlobalVariables.IsShowPlayerSelect = true;
        m_GUIManager.ShowResult();
    }

    private void ShowMainMenu()
    {
        GameAudioManager.BackGroundMusic.Pause();
        m_GUIManager.ShowStart();
        // Resets the scene behind the start menu, so the next run begins from a clean state.
        this.GameInit();
    }


    private void GamePause()
    {
        if (m_IsPlayingCameraAni)
        {
            return;
        }
        // A timeScale of 0 freezes time-based movement and WaitForSeconds waits, and the player
        // object is deactivated together with its children.
        Time.timeScale = 0;
        Player.SetActiveRecursively(false);
        m_GUIManager.ShowPause();
        GameAudioManager.BackGroundMusic.Pause();
        m_AdsManager.ShowFullScreenADs("gamepause");
    }

    private void GameResume()
    {
        // Time runs again at once, but the player stays inactive until ResumeTimeUp runs; that
        // method's name is passed to StartCount together with the object name "Main Camera".
        Time.timeScale = 1;
        m_PlayingShow =  m_GUIManager.ShowPlaying().GetComponent<PlayingShow>();
       
        m_PlayingShow.StartCount("Main Camera","ResumeTimeUp");

        GameAudioManager.BackGroundMusic.Play();
    }

    private void ResumeTimeUp()
    {
        Player.SetActiveRecursively(true);
    }
    private void ShowGameExit()
    {
        m_AdsManager.ShowFullScreenADs("gameexit");
        m_GUIManager.ShowExit();
    }

    private void GameExit()
    {
        m_AdsManager.DestroyAllADs();
        Application.Quit();
    }

    public void ShowRate()
    {
        m_GUIManager.ShowStart();
        m_AdsManager.ShowFullScreenADs("gamedetail");
    }

    private void MoreGames()
    {
        m_AdsManager.ShowFullScreenADs("gamedefault");
    }

    private void Gift()
    {
        m_AdsManager.ShowFullScreenADs("gamestart");
    }

    private void RunAgain()
    {
        GameInit();
        GameStart();
    }

    private void RoleToStore()
    {
        IsRoleToStroe = true;
        m_GUIManager.ShowShop();
    }

    private void StoreBack()
    {
        // IsRoleToStroe records whether RoleToStore opened the shop from the result screen. If so,
        // going back returns to the result screen; otherwise it returns to the start menu. The
        // flag is cleared on every return.
        if (IsRoleToStroe)
        {
            m_GUIManager.ShowResult();
        }
        else
        {
            m_GUIManager.ShowStart();
        }
        IsRoleToStroe = false;
    }

    /// <summary>
    /// Disables the pause button and waits delaySeconds before counting this offer. The first offer
    /// costs 300 and the second 3000, and a third death goes straight to GameResultAction without
    /// any offer.
    /// </summary>
    public IEnumerator ShowSaveMe(int score,int distance ,int coin, float delaySeconds)
    {
        m_PlayingShow.Button_PauseCollider.enabled = false;
        yield return new WaitForSeconds(delaySeconds);
        m_SaveTimes++;
        if (m_SaveTimes > 2 )
        {
            GameResultAction(score,distance,coin);
        }
        else
        {
            GameObject gui = m_GUIManager.ShowSaveMe();
            SaveMe sm = gui.GetComponent<SaveMe>();
            sm.SetCoins(score, distance,coin);
            // This label must match needCoin in SaveMeAction for the same m_SaveTimes.
            sm.SavePriceLabel.text = m_SaveTimes == 1 ? "300" : "3000";
        }
    }


    private void SaveMeAction()
    {
        int totalCoin = 0;
        if (PlayerPrefs.HasKey(m_GameManager.PlayerCoinKey))
        {
            totalCoin = m_GameManager.GetPlayerTotalCoin();
        }

        // The price follows m_SaveTimes as ShowSaveMe left it. For example, with 500 coins the
        // first save costs 300 and leaves 200. With 2000 coins the second offer costs 3000, so
        // nothing happens and no coins are taken.
        int needCoin = m_SaveTimes == 1 ? 300 : 3000;
        if (totalCoin >= needCoin)
        {
            totalCoin -= needCoin;
            SetPlayerTotalCoin(totalCoin);
            m_PlayingShow = m_GUIManager.ShowPlaying().GetComponent<PlayingShow>();
            m_PlayingShow.StartCount("Player", "Relive");
            Player.GetComponent<CharacterControl>().SaveMe();
        }
    }

    /// <summary>
    /// Ends a run: shows the results on GUI panel 4, updates the stats and adds the run's coins to
    /// the balance. m_PlayTimeCount is not reset in this class, so the rating prompt appears only
    /// on the second result of a session.
    /// </summary>
    public  void GameResultAction(int score,int distance, int coin)
    {
        m_PlayTimeCount++;
        GameObject obj = m_GUIManager.SetGUIEnable(4);

        obj.GetComponent<RoleManager>().ShowResult(score, distance, coin);
        UpdateGameStats(score, distance, coin);
        SetPlayerTotalCoin(GetPlayerTotalCoin() + coin);
        m_AdsManager.ShowFullScreenADs("gamegift");
        if (m_PlayTimeCount == 2)
        {
            m_GUIManager.RateObject.SetActiveRecursively(true);
        }
    }

    private void RateYes()
    {
        m_GUIManager.RateObject.SetActiveRecursively(false);
        m_AdsManager.ShowFullScreenADs("gamedetail");
    }

    private void RateNo()
    {
        m_GUIManager.RateObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// With show true, the icon is activated and given that prop's sprite. With show false, the
    /// icon is hidden only if it still shows that same prop, so ending one prop does not hide the
    /// icon of another prop that replaced it.
    /// </summary>
    public void SetCurrentPropType(PropType type ,bool show)
    {
        if (!show )
        {
            switch(type)
            {
                case PropType.吸铁石:
                    if (m_PlayingShow.PropSprite.spriteName == "UI_Shop_Item_Citie")
                    {
                        m_PlayingShow.PropSprite.gameObject.SetActiveRecursively(false);
                    }
                    break;
                case PropType.沙漏:
                    if (m_PlayingShow.PropSprite.spriteName == "UI_Shop_Item_Loudou")
                    {
                        m_PlayingShow.PropSprite.gameObject.SetActiveRecursively(false);
                    }
                    break;
                case PropType.保护罩:
                    if (m_PlayingShow.PropSprite.spriteName == "UI_Shop_Item_Wudi")
                    {
                        m_PlayingShow.PropSprite.gameObject.SetActiveRecursively(false);
                    }
                    break;
                case PropType.火箭:
                    if (m_PlayingShow.PropSprite.spriteName == "UI_Shop_Item_Jiasu")
                    {
                        m_PlayingShow.PropSprite.gameObject.SetActiveRecursively(false);
                    }
                    break;
            }
        }
        else
        {
            m_PlayingShow.PropSprite.gameObject.SetActiveRecursively(true);
            switch (type)
            {
                case PropType.吸铁石:
                    m_PlayingShow.PropSprite.spriteName = "UI_Shop_Item_Citie";
                    break;
                case PropType.沙漏:
                    m_PlayingShow.PropSprite.spriteName = "UI_Shop_Item_Loudou";
                    break;
                case PropType.保护罩:
                    m_PlayingShow.PropSprite.spriteName = "UI_Shop_Item_Wudi";
                    break;
                case PropType.火箭:
                    m_PlayingShow.PropSprite.spriteName = "UI_Shop_Item_Jiasu";
                    break;
            }
        }
        
    }

    /// <summary>
    /// Each call spawns a new instance of the prefab; nothing here keeps or destroys it.
    /// </summary>
    public void CoinFlys()
    {
       Instantiate(CoinFlyOjbect);
    }

    /// <summary>
    /// 获取玩家的金币数
    /// </summary>
    public int GetPlayerTotalCoin()
    {
        // Returns 0 when the key is absent.
        int coin = 0;
        if (PlayerPrefs.HasKey(PlayerCoinKey))
        {
			int[] coins = PlayerPrefsX.GetIntArray(PlayerCoinKey);
            coin = coins[0];
        }
        return coin;
    }

    public void SetPlayerTotalCoin(int coin)
    {
        // Overwrites the balance unconditionally; callers do the arithmetic, as SaveMeAction and
        // GameResultAction do.
        PlayerPrefsX.SetIntArray(PlayerCoinKey, new int[] { coin });
    }

    /// <summary>
    /// 实例化玩家
    /// </summary>
    /// <returns></returns>
    public GameObject InstantiatePlayer()
    {
        // CurrentPlayerID must be a valid index into AllCharacter. The clone is renamed "Player",
        // so a lookup by that name, such as the "Player" target that SaveMeAction passes to
        // StartCount, can find it.
        Player = Instantiate(AllCharacter[CurrentPlayerID]) as GameObject;
        Player.name = "Player";
        return Player;
    }

    /// <summary>
    /// 获取某个道具的时间
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetPropTime(PropType type)
    {
        return m_PropManager.GetPropTime(type);
    }
    /// <summary>
    /// 初始化游戏的统计数字
    /// </summary>
    /// <returns></returns>
    public List<int> InitGameStats()
    {
        // Returns best score, most coins, farthest distance, total coins and total distance, in
        // that order. Each missing key is created as a one-element zero array and reported as 0.
        List<int> stats = new List<int>();
        int PlayerBestScore = 0;
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerBestScore))
        {
            PlayerBestScore = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerBestScore)[0];
        }
        else
        {
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerBestScore, new int[1]);
        }
        stats.Add(PlayerBestScore);
        int PlayerMostCoins = 0;
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerMostCoins))
        {
            PlayerMostCoins = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerMostCoins)[0];
        }
        else
        {
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerMostCoins, new int[1]);
        }
        stats.Add(PlayerMostCoins);
        int PlayerFarthestDistance = 0;
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerFarthestDistance))
        {
            PlayerFarthestDistance = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerFarthestDistance)[0];
        }
        else
        {
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerFarthestDistance, new int[1]);
        }
        stats.Add(PlayerFarthestDistance);
        int PlayerTotalCoins = 0;
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerTotalCoins))
        {
            PlayerTotalCoins = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerTotalCoins)[0];
        }
        else
        {
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerTotalCoins, new int[1]);
        }
        stats.Add(PlayerTotalCoins);
        int PlayerTotalDistance = 0;
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerTotalDistance))
        {
            PlayerTotalDistance = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerTotalDistance)[0];
        }
        else
        {
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerTotalDistance, new int[1]);
        }
        stats.Add(PlayerTotalDistance);


        return stats;
    }

    /// <summary>
    /// 根据获取的数据更新游戏统计数据
    /// </summary>
    /// <param name="score"></param>
    /// <param name="distance"></param>
    /// <param name="coin"></param>
    public void UpdateGameStats(int score, int distance, int coin)
    {
        // Expects InitGameStats to have created all five keys. A record changes only when the new
        // value is strictly higher: with a best of 1200, a score of 1500 stores 1500 and a score
        // of 1000 leaves 1200. The two totals always add the run's coins and distance.
        int PlayerBestScore = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerBestScore)[0];
        if (score > PlayerBestScore)
        {
            PlayerBestScore = score;
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerBestScore, new int[] { PlayerBestScore });
        }
        int PlayerMostCoins = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerMostCoins)[0];
        if (coin > PlayerMostCoins)
        {
            PlayerMostCoins = coin;
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerMostCoins, new int[] { PlayerMostCoins });
        }
        int PlayerFarthestDistance = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerFarthestDistance)[0];
        if (distance > PlayerFarthestDistance)
        {
            PlayerFarthestDistance = distance;
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerFarthestDistance, new int[] { PlayerFarthestDistance });
        }
        int PlayerTotalCoins = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerTotalCoins)[0] + coin;
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerTotalCoins, new int[] { PlayerTotalCoins });
        int PlayerTotalDistance = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerTotalDistance)[0] + distance;
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerTotalDistance, new int[] { PlayerTotalDistance });
    }
    public void  BackGroundMusicSet(int id)
    {
        // id indexes BackGroundAudioClip, and playback restarts with the new clip.
        GameAudioManager.BackGroundMusic.clip = GameAudioManager.BackGroundAudioClip[id];
        GameAudioManager.BackGroundMusic.Play();
    }
    public void BackGroundMusicPause()
    {
        GameAudioManager.BackGroundMusic.Pause();
    }
    public void BackGroundMusicContinuePlay()
    {
        GameAudioManager.BackGroundMusic.Play();
    }

    private int GetCurrentPlayerID()
    {
        // Falls back to character 0 when no selection has been saved.
        int id = 0;
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerSelectedID))
        {
            id = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerSelectedID)[0];
        }
        return id;
    }
}
