/*
 * Checks game rules in the running scene: shop upgrade prices and caps, prop duration, the save-me
 * offer and its rising price, saved run statistics, locked characters, the coin multiplier bar,
 * barrier and turn deaths, road branching and guide hints. Each test drives the game through
 * GameTest helpers. Do scripts clicks, swipes and tilts, Wait advances simulated time, and Log
 * reads the captured sound, ad and message output. The tests then assert on saved PlayerPrefs,
 * screen labels and object state. Several numbers only make sense together, such as coins spent
 * against prices shown, so each test is one chain of steps.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void PropUpgradesCostEachLevelUpToMaxAndNeedEnoughMoney()
    {
        Do("click GUIManager ShowShop");
        Shop shop = Screen<Shop>();
        Game.SetPlayerTotalCoin(50);
        Log();
        // At 50 coins the first level cannot be paid for, so a message is logged and no level key
        // is written.
        Do("click PropManager BuyProp0");
        Assert.Contains("Not Enough Money!", Log());
        Assert.False(PlayerPrefs.HasKey(Game.PropKey[0]));
        // Of these 600 coins, the first two levels take 300. The third click finds 300 left
        // against the shown price of 400, so it buys nothing, and the saved level stays at 2.
        Game.SetPlayerTotalCoin(600);
        Do("click PropManager BuyProp0", "click PropManager BuyProp0", "click PropManager BuyProp0");
        Assert.Equal(new[] { 2 }, PlayerPrefsX.GetIntArray(Game.PropKey[0]));
        Assert.Equal(300, Game.GetPlayerTotalCoin());
        Assert.Equal("400", shop.PropPriceText[0].text);
        // 2800 pays exactly for the three remaining levels, the first of them at the shown 400.
        // That reaches level 5, the cap, with 0 coins left, a MAX price and a full bar.
        Game.SetPlayerTotalCoin(2800);
        Do("click PropManager BuyProp0", "click PropManager BuyProp0", "click PropManager BuyProp0");
        Assert.Equal(new[] { 5 }, PlayerPrefsX.GetIntArray(Game.PropKey[0]));
        Assert.Equal(0, Game.GetPlayerTotalCoin());
        Assert.Equal("MAX", shop.PropPriceText[0].text);
        Assert.Equal(1, shop.PropSlider[0].sliderValue, 3);
        Assert.Equal("Magnet: 18 seconds", shop.PropInfoText[0].text);
        // At the cap, a further click takes no coins even when there are plenty, and the level
        // stays at 5.
        Game.SetPlayerTotalCoin(5000);
        Do("click PropManager BuyProp0");
        Assert.Equal(5000, Game.GetPlayerTotalCoin());
        Assert.Equal(new[] { 5 }, PlayerPrefsX.GetIntArray(Game.PropKey[0]));
    }

    [Fact]
    public void PropTimeFollowsTheBoughtLevel()
    {
        // With no level bought the magnet lasts 0 seconds. Buy(0, 1) makes it 10, while level 5
        // above reads 18 seconds in the shop.
        Assert.Equal(0, Game.GetPropTime(PropType.吸铁石));
        Buy(0, 1);
        Assert.Equal(10, Game.GetPropTime(PropType.吸铁石));
    }

    [Fact]
    public void SaveMeCostsThreeHundredThenThreeThousandAndTheThirdDeathOrTimeUpEndsTheRun()
    {
        // The run starts with the 1000 coins granted at boot, so the first save at 300 leaves 700.
        StartRun();
        DieOnAFence();
        Wait(1.6f);
        Do("click Main Camera SaveMeAction");
        Wait(5.1f);
        // Moves the last protection start far behind the player, so the next hit is not absorbed
        // by protection and counts as a second death.
        Vars.ProtectVar.LastProtectMeters = -1000;
        Player.HitHall();
        Wait(1.6f);
        Assert.Equal("3000", Screen<SaveMe>().SavePriceLabel.text);
        // The second save costs 3000. With 700 coins the click takes nothing and the offer stays
        // open.
        Do("click Main Camera SaveMeAction");
        Assert.Equal(700, Game.GetPlayerTotalCoin());
        Assert.NotNull(Screen<SaveMe>());
        Game.SetPlayerTotalCoin(5000);
        Do("click Main Camera SaveMeAction");
        Assert.Equal(2000, Game.GetPlayerTotalCoin());
        Wait(5.1f);
        Assert.True(Player.IsAlive());
        Vars.ProtectVar.LastProtectMeters = -1000;
        // A third death brings no offer and goes straight to the result screen.
        DieOnAFence();
        Wait(1.6f);
        Assert.Null(Screen<SaveMe>());
        Assert.NotNull(Screen<RoleManager>());

        // A new run resets the price to 300. Leaving the offer unanswered for 5.1 seconds also
        // ends on the result screen, with coins unchanged.
        Do("click Main Camera RunAgain");
        Wait(1);
        DieOnAFence();
        Wait(1.6f);
        Assert.Equal("300", Screen<SaveMe>().SavePriceLabel.text);
        Wait(5.1f);
        Assert.NotNull(Screen<RoleManager>());
        Assert.Equal(2000, Game.GetPlayerTotalCoin());
    }

    [Fact]
    public void GameStatsKeepTheMaximaAndAddTheTotals()
    {
        // The arguments are score, distance and coins. The array holds max(100,80), max(10,5),
        // max(50,70), then the sums 10+5 and 50+80: best score, most coins in one run, farthest
        // distance, total coins and total distance.
        Game.UpdateGameStats(100, 50, 10);
        Game.UpdateGameStats(80, 70, 5);
        Assert.Equal(new[] { 100, 10, 70, 15, 120 }, Game.InitGameStats());
    }

    [Fact]
    public void ACharacterNotBoughtIsLockedAndCannotBeKept()
    {
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerSelectedID, new[] { 2 });
        Game.GameResultAction(0, 0, 0);
        Wait(0.1f);
        Transform players = Game.PlayerShow.transform.FindChild("Players");
        Assert.Equal(0, players.localPosition.x);
        Assert.False(Game.RoleLock.active);
        Assert.NotNull(GameObject.Find("Button_RunAgain"));
        // Moving to a locked slot hides the run-again button, so the result screen cannot start a
        // run with that character.
        Do("click Result NextPlayer");
        Assert.True(Game.RoleLock.active);
        Assert.Null(GameObject.Find("Button_RunAgain"));
        // After Buy(5, 1), the slot reached by the next click is unlocked. The result screen then
        // offers run-again but never the select screen's play button.
        Buy(5, 1);
        Do("click Result NextPlayer");
        Assert.False(Game.RoleLock.active);
        Assert.NotNull(GameObject.Find("Button_RunAgain"));
        Assert.Null(GameObject.Find("Button_Play"));
    }

    [Fact]
    public void TheCoinSliderFillsWithinEachLevel()
    {
        StartRun();
        PlayingShow show = Screen<PlayingShow>();
        Wait(0.1f);
        Assert.Equal("x1", show.CoinMultipleLabel.text);
        Assert.Equal(0, show.CoinSlider[0].sliderValue);
        // 75 coins reads x2 with the second bar a quarter full and the first bar hidden. 400 coins
        // reads x4 with the fourth bar an eighth full.
        Player.CurrentCoins = 75;
        Wait(0.1f);
        Assert.Equal("x2", show.CoinMultipleLabel.text);
        Assert.Equal(0.25f, show.CoinSlider[1].sliderValue, 3);
        Assert.False(show.SliderObjects[0].active);
        Assert.True(show.SliderObjects[1].active);
        Player.CurrentCoins = 400;
        Wait(0.1f);
        Assert.Equal("x4", show.CoinMultipleLabel.text);
        Assert.Equal(0.125f, show.CoinSlider[3].sliderValue, 3);
        Assert.Equal("400", show.GoldText.text);
    }

    [Fact]
    public void BarriersTripOnceKillRunOrStandAndDropIntoPits()
    {
        StartRun();
        // Waits until the monster shown at the start has gone, so that the trip can be seen to
        // bring it back at distance 1.
        Wait(18.5f);
        Assert.False(Game.MonsterObj.active);
        float z = Game.Player.transform.position.z;
        Log();
        Player.HitBarrier(3);
        Assert.True(Player.IsAlive());
        Assert.True(Game.MonsterObj.active);
        Assert.Equal(1, Game.MonsterObj.GetComponent<MonsterFollow>().distance);
        Assert.Contains("SplatAudio plays Splat0", Log());
        // A trip slows the player to about 6 units over the next second, against about 10 per
        // second in a normal run.
        Wait(1);
        Assert.InRange(Game.Player.transform.position.z - z, 5.8f, 6.4f);
        Transform camera = Camera.main.transform;
        Vector3 position = camera.position;
        Quaternion rotation = camera.rotation;
        // A second trip within a second kills, and the camera then holds its position and
        // rotation.
        Player.HitBarrier(3);
        Assert.False(Player.IsAlive());
        Wait(2);
        Assert.Equal(0, (camera.position - position).magnitude, 0.01f);
        Assert.Equal(rotation.x, camera.rotation.x, 0.001f);
        Assert.Equal(rotation.y, camera.rotation.y, 0.001f);
        Assert.Equal(rotation.z, camera.rotation.z, 0.001f);
        Assert.Equal(rotation.w, camera.rotation.w, 0.001f);

        // Barrier kinds 0 and 1 kill at once, with the run and stand death clips. Kind 2 drops the
        // player below the road and plays its death sound.
        Do("click Main Camera RunAgain");
        Player.HitBarrier(0);
        Assert.True(Game.Player.animation["RunDead"].enabled);
        Assert.False(Player.IsAlive());

        Do("click Main Camera RunAgain");
        Player.HitBarrier(1);
        Assert.True(Game.Player.animation["StandDead"].enabled);
        Assert.False(Player.IsAlive());

        Do("click Main Camera RunAgain");
        Log();
        Player.HitBarrier(2);
        Wait(1);
        Assert.True(Game.Player.transform.position.y < -0.9f);
        Assert.Contains("DeadAudio plays Dead14 ", Log());
    }

    [Fact]
    public void ATurnNotTakenHitsTheWallButARocketTurnsByItself()
    {
        StartRun();
        // With no swipe, the run reaches the turn's wall in about 27 seconds and dies near z 257.
        Wait(27);
        Assert.False(Player.IsAlive());
        Assert.InRange(Game.Player.transform.position.z, 256.5f, 258);

        Do("click Main Camera RunAgain");
        // A rocket, kept going by a large AccelerMeters, takes the left turn by itself and ends
        // facing -x.
        Player.EatRocket();
        Vars.AccelerVar.AccelerMeters = 1000;
        Wait(16);
        Assert.True(Player.IsAlive());
        Assert.InRange(Game.Player.transform.TransformDirection(Vector3.forward).x, -1.01f, -0.99f);
    }

    [Fact]
    public void AtTheJunctionTheBranchNotTakenIsDropped()
    {
        RoadManager roads = GameObject.Find("RoadManager").GetComponent<RoadManager>();
        StartRun();
        // Protection over 10000 meters lets the run pass every obstacle for the 55 seconds it
        // takes to reach the junction.
        Player.EatProtection();
        Vars.ProtectVar.ProtectMeters = 10000;
        Wait(55);
        Vector3 right = Game.Player.transform.TransformDirection(Vector3.forward);
        Assert.Equal(1, right.z, 2);
        // The branch not taken is parked at y 2000 and flagged as not in use.
        RoadSetting left = roads.RoadsInstancedList.Find(r => r.name == "Land_Forest_120");
        Assert.False(left.IsUsing);
        Assert.Equal(2000, left.transform.position.y);
        RoadSetting taken = roads.RoadsInstancedList.Find(r => r.name == "Land_Tunnel_88");
        Assert.True(taken.IsUsing);
        // Vector3.ToString rounds to one decimal, so comparing strings allows small float error.
        // The next piece lies 88 further along z: 341 + 88 = 429.
        Assert.Equal(new Vector3(-264, 0, 341).ToString(), taken.transform.position.ToString());
        RoadSetting next = roads.RoadsInstancedList.Find(r => r.name == "Land_TurnRight_88");
        Assert.Equal(new Vector3(-264, 0, 429).ToString(), next.transform.position.ToString());
    }

    [Fact]
    public void ASeenGuideDoesNotShowAgain()
    {
        // A stored [1] under the obstacle's name marks its guide as seen, so the hint on a fence
        // placed 20 ahead stays hidden.
        PlayerPrefsX.SetIntArray("Fence", new[] { 1 });
        StartRun();
        GameObject hint = PlaceAhead("Barriers/Barrier_Fence", 20).transform.FindChild("Guide_Jump").gameObject;
        Wait(1);
        Assert.False(hint.active);
    }
}
