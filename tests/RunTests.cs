/*
 * Checks boot and game start, the growth of a run, and the player's moves: jump and glide, tilt
 * steering, swiping into a turn, road recycling and coin pickup with a magnet. The tests use
 * GameTest helpers to script input, advance time, read the log and place prefabs ahead of the
 * player. Timings such as 24.5 seconds pick points along the fixed first roads, for instance just
 * before the first turn.
 */
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    [Fact]
    public void BootGivesFirstCoinsLoadsPrefabsAndLaysTheFirstRoads()
    {
        // A first boot grants 1000 coins and logs the bottom banner and game-start ads. The first
        // street piece sits at z 77.
        Assert.Equal(1000, Game.GetPlayerTotalCoin());
        Assert.NotNull(Game.AllBarrier.Pre_Fence);
        Assert.NotNull(Game.AllBarrier.Pre_JumpCoins);
        Assert.NotNull(Game.AllBarrier.Pre_Protection);
        Assert.True(PlayerPrefs.HasKey(GlobalVariables.PlayerTotalDistance));
        string log = Log();
        Assert.Contains("Ads: ShowBottomADs", log);
        Assert.Contains("Ads: ShowFullScreenADs gamestart", log);
        Assert.NotNull(Game.m_GUIManager.GUIParent.FindChild("Start"));
        Assert.Equal(77f, GameObject.Find("Land_Street_88").transform.position.z);
    }

    [Fact]
    public void StartShowsThePlayerMusicCameraAndMonster()
    {
        // The camera first plays its intro animation and only takes the player as its follow
        // target about 2 seconds in, placed behind it. The monster shown at the start is gone by
        // 20 seconds.
        Do("click Main Camera GameStart");
        Assert.Equal("Player", Game.Player.name);
        Assert.NotNull(Screen<PlayingShow>());
        string log = Log();
        Assert.Contains("BackGroundMusic plays GameMusic", log);
        Assert.Contains("MonsterAudio plays Monster", log);
        SmoothFollow follow = Camera.main.GetComponent<SmoothFollow>();
        Assert.True(Camera.main.animation.isPlaying);
        Assert.Null(follow.target);
        Wait(2);
        Assert.Same(Game.Player.transform, follow.target);
        Assert.True(Camera.main.transform.position.z < Game.Player.transform.position.z);
        Assert.True(Game.MonsterObj.active);
        Wait(18);
        Assert.False(Game.MonsterObj.active);
    }

    [Fact]
    public void RunningGrowsScoreMetersSpeedAndShowsEachMilestoneOnce()
    {
        StartRun();
        float meters = Player.CurrentMeters, score = Player.CurrentScores;
        // One second of running adds about 10 meters and 10 score, and the player's z stays at -30
        // plus the meters run.
        Wait(1);
        Assert.InRange(Player.CurrentMeters - meters, 9.9f, 10.1f);
        Assert.InRange(Player.CurrentScores - score, 9.9f, 10.1f);
        Assert.InRange(Game.Player.transform.position.z - (-30 + Player.CurrentMeters), -0.5f, 0.5f);
        PlayingShow show = Screen<PlayingShow>();
        Assert.Equal(((int)Player.CurrentScores).ToString(), show.ScoreText.text);

        // Crossing 100 meters shows 100M and raises the achievement level to 1. Once the label is
        // cleared, it is not filled again for the same mark.
        Player.CurrentMeters = 99.9f;
        Wait(1);
        Assert.Equal("100M", show.MeterText.GetComponent<UILabel>().text);
        Assert.Equal(1, Game.CurrentAchiLevel);
        show.MeterText.GetComponent<UILabel>().text = "";
        Wait(1);
        Assert.Equal("", show.MeterText.GetComponent<UILabel>().text);

        // Crossing 1000 meters sets the speed to 10.5, while a speed of 16.5 set by hand is left
        // unchanged when 2000 is crossed.
        Player.CurrentMeters = 999;
        Wait(1);
        Assert.Equal(10.5f, Vars.MoveSpeed);
        Vars.MoveSpeed = 16.5f;
        Player.CurrentMeters = 1999;
        Wait(1);
        Assert.Equal(16.5f, Vars.MoveSpeed);
    }
}

public class MoveTests : GameTest
{
    [Fact]
    public void SwipeUpJumpsAndLandsAndAGlidePassesAnAirBarrier()
    {
        StartRun();
        Log();
        // A jump rises at once, flags the camera while airborne and lands within 0.6 seconds,
        // playing both sounds.
        Do("swipe up");
        Assert.True(Game.Player.transform.position.y > 0);
        Assert.True(Camera.main.GetComponent<SmoothFollow>().isJump);
        Wait(0.6f);
        Assert.Equal(0, Game.Player.transform.position.y);
        Assert.False(Camera.main.GetComponent<SmoothFollow>().isJump);
        string log = Log();
        Assert.Contains("JumpAudio plays Jump0", log);
        Assert.Contains("JumpToGroundAudio plays JumpToGround0", log);

        // A swipe down glides past a fire chicken placed 3 ahead. A second later the glide is
        // over, and the same barrier kills.
        PlaceAhead("Barriers/Barrier_FireChicken", 3);
        Do("swipe down");
        Assert.Contains("GlideAudio plays Glide", Log());
        Wait(0.5f);
        Assert.True(Player.IsAlive());
        Wait(1);
        PlaceAhead("Barriers/Barrier_FireChicken", 3);
        Wait(0.5f);
        Assert.False(Player.IsAlive());
    }

    [Fact]
    public void TiltSteersSidewaysOnARoad()
    {
        StartRun();
        // Tilt 0.5 for a second ends near x -5, then -0.2 brings the player back near -3. That
        // fits about ten sideways units per unit of tilt per second, opposite in sign.
        Do("tilt 0.5");
        Wait(1);
        Assert.InRange(Game.Player.transform.position.x, -5.2f, -4.8f);
        Do("tilt -0.2");
        Wait(1);
        Assert.InRange(Game.Player.transform.position.x, -3.2f, -2.8f);
    }

    [Fact]
    public void ASwipeAfterReadyTurnTurnsAtTurn()
    {
        StartRun();
        // At 24.5 seconds the run is in the ready-turn stretch, so a left swipe is recorded as the
        // turn state. The turn is taken on arrival, ending facing -x beyond x -10.
        Wait(24.5f);
        Assert.True(Vars.TurnVar.IsEnterReadyTurn);
        Do("swipe left");
        Assert.Equal(PlayerTurnState.Left, Vars.TurnVar.CurrentTurnState);
        Wait(3);
        Vector3 forward = Game.Player.transform.TransformDirection(Vector3.forward);
        Assert.InRange(forward.x, -1.01f, -0.99f);
        Assert.True(Player.IsAlive());
        Assert.True(Game.Player.transform.position.x < -10);
    }

    [Fact]
    public void RoadLoadersAttachAndRecycleRoadsThatGetObjectsAndFlickerCubes()
    {
        RoadManager roads = GameObject.Find("RoadManager").GetComponent<RoadManager>();
        StartRun();
        // By 24.5 seconds the start bridge is parked at y 2000. The street piece is attached at
        // (-176, 253) with at least four objects under its points.
        Wait(24.5f);
        Assert.Equal(2000, GameObject.Find("TempleBridge_Start_66").transform.position.y);
        RoadSetting street = roads.RoadsInstancedList.Find(r => r.name == "Land_Street_88");
        Assert.True(street.IsUsing);
        Assert.Equal(-176, street.transform.position.x, 1);
        Assert.Equal(253, street.transform.position.z, 1);
        int placed = 0;
        foreach (Transform point in street.transform.FindChild("Points"))
            foreach (Transform item in point)
                placed++;
        Assert.True(placed >= 4);

        // Turning the flicker cubes on enables the tunnel's bright renderers.
        GameObject.Find("FlickerManager").GetComponent<FlickerManager>().SetCubesEnable(true);
        RoadSetting tunnel = roads.RoadsInstancedList.Find(r => r.name == "Land_Tunnel_88");
        Assert.True(tunnel.Brights[0].GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void CoinsAddTheirValueAndAMagnetPullsNearCoins()
    {
        StartRun();
        Log();
        // A coin group placed 2 ahead spawns a fly effect and adds its 10 coins within about 2
        // seconds, after which the effect is gone.
        PlaceAhead("Coins/Coins_10", 2);
        Wait(0.3f);
        Assert.NotNull(GameObject.Find("CoinFly(Clone)"));
        Wait(2);
        Assert.Equal(10, Player.CurrentCoins);
        Assert.Contains("HitGoldAudio plays HitGold", Log());
        Assert.Null(GameObject.Find("CoinFly(Clone)"));

        // With a level 1 magnet, a group 4 units to one side is pulled in, while a group 6 units
        // the other way keeps all 10 coins.
        Buy(0, 1);
        Player.EatMagnet();
        Transform player = Game.Player.transform;
        GameObject near = PlaceAhead("Coins/Coins_10", 0);
        near.transform.position = player.position + new Vector3(4, 0, 1);
        GameObject far = PlaceAhead("Coins/Coins_10", 0);
        far.transform.position = player.position + new Vector3(-6, 0, 1);
        Wait(2);
        Assert.Equal(20, Player.CurrentCoins);
        Assert.Equal(10, far.GetComponentsInChildren<Coin>().Length);
    }
}
