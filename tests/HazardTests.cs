/*
 * Exercises hazards and power-ups end to end. Each test places prefabs ahead of the player or in
 * the scene, advances game time with Wait, and then checks the player's state, the playing screen,
 * the printed log and Time.timeScale. The power-up test first buys four shop items at level 1, so
 * each effect lasts as long as that level allows. The other tests cover a fire barrier's timing, a
 * death on a fence, and the paid Save Me revival.
 */
using UnityEngine;
using Xunit;

public class HazardTests : GameTest
{
    [Fact]
    public void PowerUpsLastTheirShopTimeShowTheirIconAndChangeTheRun()
    {
        // Sets level 1 for the first four PropKey entries, so each item picked up below runs for
        // its level's time.
        for (int i = 0; i < 4; i++)
            Buy(i, 1);
        StartRun();
        PlayingShow show = Screen<PlayingShow>();
        PlaceAhead("Props/Item_Citie", 2);
        Wait(0.5f);
        Assert.True(Player.IsInMagnetTime());
        Assert.Equal("UI_Shop_Item_Citie", show.PropSprite.spriteName);
        Assert.True(show.PropSprite.gameObject.active);
        Assert.Contains("HitPropAudio plays HitProp", Log());
        // Ten more seconds outlast the level-1 duration, so the magnet effect and its icon must
        // both be gone.
        Wait(10);
        Assert.False(Player.IsInMagnetTime());
        Assert.False(show.PropSprite.gameObject.active);

        PlaceAhead("Props/Item_Jiasu", 2);
        Wait(0.5f);
        Assert.Equal(1.5f, Vars.AccelerVar.CurrentAccelerRate);
        GameObject cube = GameObject.Find("Land_Tunnel_88").GetComponent<RoadSetting>().Brights[0];
        Assert.True(cube.GetComponent<MeshRenderer>().enabled);
        PlaceAhead("Barriers/Barrier_Fence", 3);
        Wait(0.5f);
        // The fence was placed while the speed-up was still active, so it must not kill the
        // player.
        Assert.True(Player.IsAlive());
        // Moves the run 110 meters past the speed-up's start, far enough for the Brights cube to
        // animate; 50 meters more must end the speed-up at rate 1.
        Player.CurrentMeters = Vars.AccelerVar.LastAccelerMeters + 110;
        Wait(0.1f);
        Assert.True(cube.animation.isPlaying);
        Player.CurrentMeters += 50;
        Wait(0.1f);
        Assert.Equal(1, Vars.AccelerVar.CurrentAccelerRate);
        Assert.False(cube.GetComponent<MeshRenderer>().enabled);
        Assert.False(show.PropSprite.gameObject.active);

        PlaceAhead("Props/Item_Wudi", 2);
        Wait(0.5f);
        Assert.Equal("UI_Shop_Item_Wudi", show.PropSprite.spriteName);
        DieOnAFence();
        Assert.True(Player.IsAlive());

        PlaceAhead("Props/Item_Loudou", 2);
        Wait(0.5f);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal("UI_Shop_Item_Loudou", show.PropSprite.spriteName);
        Wait(10);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ABarrierKillsWithItsSoundAndVibrationAndFireSwitchesEveryTwoSeconds()
    {
        GameObject chicken = PlaceFireChicken();
        ParticleSystem fire = chicken.GetComponent<FireChicken>().FireParticle;
        // Checks each side of the 2-second marks: at 1.9 s it emits 8, at 2.1 s it emits 0, and at
        // 4.1 s it emits 8 again.
        Wait(1.9f);
        Assert.Equal(8, fire.emissionRate);
        Wait(0.2f);
        Assert.Equal(0, fire.emissionRate);
        Wait(2);
        Assert.Equal(8, fire.emissionRate);

        StartRun();
        // Clears the log so the death sound and Vibrate checked below come only from this death.
        Log();
        DieOnAFence();
        Assert.False(Player.IsAlive());
        Assert.False(Game.Player.GetComponent<CharacterController>().enabled);
        string log = Log();
        // The death clip's number must be one of the even values from 0 to 12.
        Assert.Matches("DeadAudio plays Dead(0|2|4|6|8|10|12) ", log);
        Assert.Contains("Vibrate", log);
        Assert.Null(Camera.main.GetComponent<SmoothFollow>().target);
    }

    static GameObject PlaceFireChicken()
    {
        return (GameObject)Object.Instantiate(Resources.Load("Barriers/Barrier_FireChicken"));
    }

    [Fact]
    public void ADeathOffersSaveMeThatPaysAndRevivesWithAShield()
    {
        StartRun();
        DieOnAFence();
        // Gives the Save Me screen time to open after the death.
        Wait(1.6f);
        SaveMe saveMe = Screen<SaveMe>();
        Assert.Equal("300", saveMe.SavePriceLabel.text);
        Wait(2.5f);
        Assert.InRange(saveMe.TimeSlider.sliderValue, 0.4f, 0.6f);
        Do("click Main Camera SaveMeAction");
        // Paying the 300 shown on the price label must leave 700 coins.
        Assert.Equal(700, Game.GetPlayerTotalCoin());
        Assert.NotNull(Screen<PlayingShow>());
        Assert.False(Player.IsAlive());
        Wait(5.1f);
        Assert.True(Player.IsAlive());
        Assert.InRange(Game.Player.transform.position.z, -31, -29.5f);
        // The revival grants a 100-meter shield, so the next fence must not kill.
        Assert.Equal(100, Vars.ProtectVar.ProtectMeters);
        PlaceAhead("Barriers/Barrier_Fence", 3);
        Wait(0.5f);
        Assert.True(Player.IsAlive());
    }
}
