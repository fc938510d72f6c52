/*
 * Checks the menus and screens: the result screen and rating prompt, pause and resume, the shop,
 * character select, the stats screen, saved volumes, and the main menu's exit and ad buttons. It
 * also covers helpers such as guide hints, run-again, attack timing, gizmos and GUI anchors.
 * Buttons are pressed with Do clicks named by object and message, and screens are found with
 * Screen<T>. Ad calls are read from the log, and PlayerPrefs show what is saved.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void TheResultShowsTheRunKeepsStatsPaysCoinsAndAsksForARatingAfterTheSecondRun()
    {
        // The result adds the run's 7 coins to the 1000 from boot, giving 1007. It saves the stats
        // in the order best score, most coins, farthest, total coins and total distance.
        Game.GameResultAction(120, 45, 7);
        RoleManager result = Screen<RoleManager>();
        Assert.Equal("120", Label(result, "GameResult/Score").text);
        Assert.Equal("45", Label(result, "GameResult/Distance").text);
        Assert.Equal("7", Label(result, "GameResult/Coins").text);
        Assert.Equal(1007, Game.GetPlayerTotalCoin());
        Assert.Equal(new[] { 120, 7, 45, 7, 45 }, Game.InitGameStats());
        Assert.Contains("Ads: ShowFullScreenADs gamegift", Log());
        Assert.False(Game.m_GUIManager.RateObject.active);
        // The rating prompt appears only after the second result. Yes hides it and logs a detail
        // ad, while no just hides it.
        Game.GameResultAction(10, 5, 1);
        Assert.True(Game.m_GUIManager.RateObject.active);
        Do("click Main Camera RateYes");
        Assert.False(Game.m_GUIManager.RateObject.active);
        Assert.Contains("Ads: ShowFullScreenADs gamedetail", Log());
        Game.m_GUIManager.RateObject.SetActiveRecursively(true);
        Do("click Main Camera RateNo");
        Assert.False(Game.m_GUIManager.RateObject.active);
    }

    [Fact]
    public void PauseStopsTimeHidesThePlayerAndResumeCountsDown()
    {
        // A pause pressed straight away is ignored during the start intro. After 2.1 seconds it
        // stops time, hides the player, stops the music and shows the distance.
        Do("click Main Camera GameStart", "click Main Camera GamePause");
        Assert.Equal(1, Time.timeScale);
        Wait(2.1f);
        Do("click Main Camera GamePause");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Game.Player.active);
        Assert.False(Game.GameAudioManager.BackGroundMusic.isPlaying);
        PauseShow pause = Screen<PauseShow>();
        Assert.Equal(((int)Player.CurrentMeters).ToString(), pause.DistanceLabel.text);
        // Resume restarts the music at once but keeps the player hidden during the countdown,
        // which still reads 3 after 2.5 seconds. By 5.1 seconds the player and the pause button
        // are back.
        Do("click Main Camera GameResume");
        Assert.True(Game.GameAudioManager.BackGroundMusic.isPlaying);
        UILabel count = GameObject.Find("CountDown(Clone)").GetComponent<UILabel>();
        Wait(2.5f);
        Assert.Equal("3", count.text);
        Assert.False(Game.Player.active);
        Wait(2.6f);
        Assert.True(Game.Player.active);
        Assert.True(Screen<PlayingShow>().Button_PauseCollider.enabled);
    }

    [Fact]
    public void TheShopShowsPricesUpgradesPropsAndSellsACharacterOnce()
    {
        Do("click GUIManager ShowShop");
        Shop shop = Screen<Shop>();
        // Item 1 starts at 100 and item 4, a character, at 500. One level of item 1 fills a fifth
        // of its bar, raises its price to 200 and leaves 900 coins.
        Assert.Equal("100", shop.PropPriceText[1].text);
        Assert.Equal("500", Label(shop, "Prop4/MoneyLabel").text);
        Do("click PropManager BuyProp1");
        Assert.Equal(0.2f, shop.PropSlider[1].sliderValue);
        Assert.Equal("200", shop.PropPriceText[1].text);
        Assert.Equal("Rocket: 200 meters", shop.PropInfoText[1].text);
        Assert.Equal("900", shop.CoinText.text);
        // Buying the character takes 500, leaving 400. A second click with 600 takes nothing,
        // shows the character as owned and hides the first buy button.
        Do("click PropManager BuyProp4");
        Assert.Equal(400, Game.GetPlayerTotalCoin());
        Game.SetPlayerTotalCoin(600);
        Do("click PropManager BuyProp4");
        Assert.Equal(600, Game.GetPlayerTotalCoin());
        Assert.Equal("Girl: yours", shop.PropInfoText[4].text);
        Assert.False(shop.ButtonBuyObject[0].active);
        // Item 5 with 600 coins also takes nothing.
        Do("click PropManager BuyProp5");
        Assert.Equal(600, Game.GetPlayerTotalCoin());
        Do("click Main Camera StoreBack");
        Assert.Null(Screen<Shop>());

        // The shop's back button returns to the screen that opened it: nothing from the start
        // menu, and the result screen when opened from there.
        Game.GameResultAction(0, 0, 0);
        Do("click Main Camera RoleToStore");
        Assert.NotNull(Screen<Shop>());
        Do("click Main Camera StoreBack");
        Assert.NotNull(Screen<RoleManager>());
    }

    [Fact]
    public void CharacterSelectSlidesTicksLocksAndTheNextRunUsesTheChoice()
    {
        // Owning item 4 unlocks the Girl at select slot 1. Previous from slot 0 stays at 0. Each
        // next slides the row 3 units left over about a second and ticks that slot's box.
        Buy(4, 1);
        Do("click Main Camera ShowPlayerSelect", "click Result PreviousPlayer");
        Assert.Equal(new[] { 0 }, PlayerPrefsX.GetIntArray(GlobalVariables.PlayerSelectedID));
        Transform players = Game.PlayerShow.transform.FindChild("Players");
        Assert.True(Game.PlayerShow.active);
        Do("click Result NextPlayer");
        Wait(0.2f);
        Assert.InRange(players.localPosition.x, -2.95f, -1f);
        Wait(1);
        Assert.Equal(-3, players.localPosition.x);
        RoleManager select = Screen<RoleManager>();
        Assert.True(select.gameObject.GetComponentsInChildren<UICheckbox>()[1].isChecked);
        Assert.False(Game.RoleLock.active);
        Assert.True(select.transform.FindChild("PlayerSelect").FindChild("Button_Play").gameObject.active);
        Do("click Result NextPlayer");
        // Slot 2 is locked and hides the play button. Four nexts from 0 store 3, and two previous
        // return to 1, so the run starts as the Girl and the select row is hidden.
        Assert.True(Game.RoleLock.active);
        Assert.Null(GameObject.Find("Button_Play"));
        Do("click Result NextPlayer", "click Result NextPlayer");
        Assert.Equal(new[] { 3 }, PlayerPrefsX.GetIntArray(GlobalVariables.PlayerSelectedID));
        Do("click Result PreviousPlayer", "click Result PreviousPlayer");
        Do("click Main Camera GameStart");
        Assert.Equal(CharacterTypes.Girl, Player.CharacterType);
        Assert.False(Game.PlayerShow.active);
    }

    [Fact]
    public void TheStatsScreenShowsTheSavedFigures()
    {
        // The stats screen keeps 300 and 80 as maxima with 20 as most coins, and sums 12+20=32
        // coins and 80+50=130 distance.
        Game.UpdateGameStats(300, 80, 12);
        Game.UpdateGameStats(100, 50, 20);
        Do("click GUIManager ShowState");
        StatsManager stats = Screen<StatsManager>();
        Assert.Equal("300", stats.BestScore.text);
        Assert.Equal("20", stats.MostCoins.text);
        Assert.Equal("80", stats.FarthestDis.text);
        Assert.Equal("32", stats.TatolCoins.text);
        Assert.Equal("130", stats.TotalDis.text);
    }

    [Fact]
    public void SavedVolumesSetTheAudioAndSettingsOpen()
    {
        // Volumes are saved as strings and read when the scene is built, so they are set after the
        // reset and before Build. The effect volume reaches effect sources such as the death and
        // landing sounds.
        Engine.Reset(1);
        PlayerPrefs.SetString(GlobalVariables.BGAudioVolume, "0.25");
        PlayerPrefs.SetString(GlobalVariables.EffectAudioVolume, "0.5");
        Scene.Build();
        Engine.Frame(Host.FrameTime);
        Assert.Equal(0.25f, Game.GameAudioManager.BackGroundMusic.volume);
        Assert.Equal(0.5f, Game.GameAudioManager.DeadAudio.volume);
        Assert.Equal(0.5f, Game.GameAudioManager.JumpToGroundAudio.volume);
        Do("click GUIManager ShowSetting");
        Assert.NotNull(Game.m_GUIManager.GUIParent.FindChild("Setting"));
    }

    [Fact]
    public void MenuExitAndAdButtons()
    {
        // Leaving a run at 500 meters for the main menu stops the music and removes the player. It
        // also puts the camera at its menu pose, resets the speed to 13 and the achievement level
        // to 0, and returns the start bridge to the origin.
        StartRun();
        Player.CurrentMeters = 500;
        Wait(0.1f);
        Vars.MoveSpeed = 15;
        Log();
        Do("click Main Camera GamePause", "click Main Camera ShowMainMenu");
        Assert.False(Game.GameAudioManager.BackGroundMusic.isPlaying);
        Assert.Null(Game.Player);
        Assert.Equal(new Vector3(-11f, 6.7f, -8.9f).ToString(), Camera.main.transform.position.ToString());
        Assert.Equal(13, Vars.MoveSpeed);
        Assert.Equal(0, Game.CurrentAchiLevel);
        Assert.Equal(Vector3.zero.ToString(), GameObject.Find("TempleBridge_Start_66").transform.position.ToString());
        Assert.NotNull(Game.m_GUIManager.GUIParent.FindChild("Start"));
        // Across these buttons and the exit, four full-screen ad places are logged. After that,
        // all ads are destroyed and a quit is requested.
        Do("click Main Camera MoreGames", "click Main Camera Gift", "click Main Camera ShowRate", "click Main Camera ShowGameExit");
        Assert.NotNull(Game.m_GUIManager.GUIParent.FindChild("Exit"));
        Do("click Main Camera GameExit");
        string log = Log();
        foreach (string place in new[] { "gamedefault", "gamestart", "gamedetail", "gameexit" })
            Assert.Contains("Ads: ShowFullScreenADs " + place, log);
        Assert.Contains("Ads: DestroyAllADs", log);
        Assert.True(Engine.QuitRequested);
    }
}

public class HelperTests : GameTest
{
    [Fact]
    public void TheGuideHintShowsNearItsObstacleHidesPastItAndIsStoredAsSeen()
    {
        StartRun();
        // Protection from the current meters for 100 more keeps the fence from ending the run.
        Vars.ProtectVar.LastProtectMeters = Player.CurrentMeters;
        Vars.ProtectVar.ProtectMeters = 100;
        GameObject fence = PlaceAhead("Barriers/Barrier_Fence", 30);
        GameObject hint = fence.transform.FindChild("Guide_Jump").gameObject;
        // The hint is still off at 0.3 seconds and shows, looping, by 0.8. It is saved as seen
        // only after the fence is passed.
        Wait(0.3f);
        Assert.False(hint.active);
        Wait(0.5f);
        Assert.True(hint.active);
        Assert.Equal(WrapMode.Loop, hint.animation.wrapMode);
        Assert.False(PlayerPrefs.HasKey("Fence"));
        Wait(2.6f);
        Assert.False(hint.active);
        Assert.Equal(new[] { 1 }, PlayerPrefsX.GetIntArray("Fence"));
    }

    [Fact]
    public void RunAgainStartsANewRunFromTheStart()
    {
        StartRun();
        Wait(1);
        GameObject first = Game.Player;
        DieOnAFence();
        // After the death, 7 seconds brings the result screen. Run again destroys the old player
        // object, which Unity's == then reports as null, and starts a new one near z -30.
        Wait(7);
        Assert.NotNull(Screen<RoleManager>());
        Do("click Main Camera RunAgain");
        Assert.True(first == null);
        Assert.True(Player.IsAlive());
        Assert.Equal(0, Player.CurrentMeters, 0);
        Assert.InRange(Game.Player.transform.position.z, -30, -29.5f);
        Assert.NotNull(Screen<PlayingShow>());
    }

    [Fact]
    public void AttackCountsPlaysItsClipAndCoolsDownForItsLength()
    {
        StartRun();
        Animation animation = Game.Player.animation;
        Assert.True(animation["BoyRun"].enabled);
        // An attack counts once and replaces the run clip, with a timeout equal to the clip's
        // length. Running resumes between 0.3 and 0.7 seconds later.
        Do("click Player AttackNurse");
        Assert.Equal(1, Player.CurrentAttacks);
        Assert.True(animation["Attack"].enabled);
        Assert.False(animation["BoyRun"].enabled);
        Assert.Equal(animation["Attack"].length, Vars.AttackTimeOut);
        Wait(0.3f);
        Assert.True(animation["Attack"].enabled);
        Assert.False(animation["BoyRun"].enabled);
        Wait(0.4f);
        Assert.True(animation["BoyRun"].enabled);
    }

    [Fact]
    public void GizmosMarkEachRoadPointAndAnchorsGetTheGUICamera()
    {
        Log();
        // The first Points object found logs three gizmo spheres.
        GameObject.Find("Points").SendMessage("OnDrawGizmos");
        Assert.Equal(3, Log().Split("Gizmo: sphere").Length - 1);

        // Once a game starts, each anchor held by the anchor helper gets the GUI camera and a
        // local z of 0.
        Do("click Main Camera GameStart");
        Camera guiCamera = GameObject.Find("GUI Camera").GetComponent<Camera>();
        foreach (UIAnchor anchor in Screen<SetAnchorUICamera>().Anchors)
        {
            Assert.Same(guiCamera, anchor.uiCamera);
            Assert.Equal(0, anchor.transform.localPosition.z);
        }
    }
}
