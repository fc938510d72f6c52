// The host's part of Unity's scene: the objects and prefabs that the scene and the Resources folder
// would hold, built as blank placeholders on the engine stand-in under the names the scripts look
// up, with the inspector values that the scripts read. No art: every model is an empty object.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Each road's turn kind comes from its name and its length from the suffix. Land_Forest_120 is
    /// a forward road 120 long, and Land_Corner_88 is a LeftAndRight junction 88 long.
    /// </summary>
    static readonly string[] RoadNames =
    {
        "Land_Street_88", "Land_Tunnel_88", "Land_Bridge_88", "Land_Forest_120",
        "Land_TurnLeft_88", "Land_TurnRight_88", "Land_Corner_88"
    };

    /// <summary>Builds the scene and its prefabs, then loads it (Awake and OnEnable).</summary>
    public static void Build()
    {
        // One PlayerVar holds the seven clips; every character gets the same clip objects, and
        // GameManager later gets the same PlayerVar.
        PlayerVar playerVar = new PlayerVar();
        playerVar.BoyRunAnimation = Clip("BoyRun", 0.8f, null);
        playerVar.GirlRunAnimation = Clip("GirlRun", 0.8f, null);
        playerVar.JumpPoseAnimation = Clip("JumpPose", 0.5f, null);
        playerVar.GlideAnimation = Clip("Glide", 0.9f, null);
        playerVar.StandDeadAnimation = Clip("StandDead", 1.0f, null);
        playerVar.RunDeadAnimation = Clip("RunDead", 1.2f, null);
        playerVar.AttackAnimation = Clip("Attack", 0.6f, null);

        // The barrier, coin and prop prefabs are registered under their Resources paths before any
        // road or character exists.
        BuildResources();
        GameObject coinFly = CoinFlyPrefab();
        GameObject[] characters =
        {
            Character("Boy", CharacterTypes.Boy, playerVar),
            Character("Girl", CharacterTypes.Girl, playerVar),
            Character("Cat", CharacterTypes.Cat, playerVar),
            Character("Robot", CharacterTypes.Robot, playerVar)
        };
        List<RoadSetting> roads = new List<RoadSetting>();
        foreach (string name in RoadNames)
        {
            // The tests run in order, and a name matching none of them is a forward road.
            RoadDirection direction = name.Contains("TurnLeft") ? RoadDirection.Left
                : name.Contains("TurnRight") ? RoadDirection.Right
                : name.Contains("Corner") ? RoadDirection.LeftAndRight : RoadDirection.Forward;
            roads.Add(BuildRoad(Engine.Prefab(name), direction, name.EndsWith("120") ? 120 : 88));
        }

        // Scene objects, in the order their Start runs: the prop manager loads its config before
        // the GameManager asks it for prop times.
        PropManager propManager = new GameObject("PropManager").AddComponent<PropManager>();
        FlickerManager flickerManager = new GameObject("FlickerManager").AddComponent<FlickerManager>();
        RoadManager roadManager = new GameObject("RoadManager").AddComponent<RoadManager>();
        roadManager.Roads = roads.ToArray();
        // The road manager and the flicker manager refer to each other, so both are created before
        // either link is set.
        Set(roadManager, "m_FlickerManager", flickerManager);
        Set(flickerManager, "m_RoadManager", roadManager);
        // The starting bridge is a scene object, 66 long and forward, and is not part of the Roads
        // array.
        BuildRoad(new GameObject("TempleBridge_Start_66"), RoadDirection.Forward, 66);

        GameObject guiCamera = Make("GUI Camera", null, new Vector3(0, -1000, 0));
        guiCamera.AddComponent<Camera>();
        GameObject anchor = Make("Anchor", guiCamera.transform, Vector3.zero);
        GameObject guiParent = Make("GUIParent", anchor.transform, Vector3.zero);
        GameObject rateObject = Make("RateObject", anchor.transform, Vector3.zero);
        Label(rateObject.transform, "Question", "Rate this game?");
        // The rate prompt and its label start hidden; the show command reports this object's
        // active flag.
        rateObject.SetActiveRecursively(false);
        GameGUIManager guiManager = new GameObject("GUIManager").AddComponent<GameGUIManager>();
        guiManager.GUIObjects = Screens();
        guiManager.GUIParent = guiParent.transform;
        guiManager.RateObject = rateObject;
        propManager.m_GUIManager = guiManager;

        FingerEvent fingerEvent = new GameObject("FingerEvent").AddComponent<FingerEvent>();
        AdsManager adsManager = new GameObject("AdsManager").AddComponent<AdsManager>();
        Set(guiManager, "m_AdsManager", adsManager);
        GameAudioControler audio = Audio();

        GameObject monster = new GameObject("Monster");
        monster.AddComponent<MonsterFollow>();
        // The monster starts inactive.
        monster.active = false;
        GameObject playerShow = new GameObject("PlayerShow");
        GameObject players = Make("Players", playerShow.transform, Vector3.zero);
        // The preview copies sit 3 apart under Players, at x 0, 3, 6 and 9, and the show command
        // prints the local x of Players.
        for (int i = 0; i < characters.Length; i++)
            Make(characters[i].name, players.transform, new Vector3(3 * i, 0, 0));
        playerShow.SetActiveRecursively(false);
        GameObject roleLock = new GameObject("RoleLock");
        roleLock.active = false;

        // The main camera carries GameManager, SmoothFollow and CameraShake together, and it
        // starts at this position and angle.
        GameObject mainCamera = Make("Main Camera", null, new Vector3(-11f, 6.7f, -8.9f));
        mainCamera.transform.rotation = Quaternion.Euler(28.6f, 150, 0);
        mainCamera.AddComponent<Camera>();
        GameManager gameManager = mainCamera.AddComponent<GameManager>();
        mainCamera.AddComponent<SmoothFollow>();
        mainCamera.AddComponent<CameraShake>();
        Anim(mainCamera, Clip("Camera Animation", 2f, null));
        gameManager.PropKey = new[] { "PropMagnet", "PropRocket", "PropShield", "PropSandGlass", "Character1", "Character2", "Character3" };
        gameManager.PlayerCoinKey = "PlayerCoin";
        gameManager.MobileInput = fingerEvent;
        gameManager.GameAudioManager = audio;
        gameManager.m_GUIManager = guiManager;
        Set(gameManager, "m_RoadManager", roadManager);
        gameManager.m_PropManager = propManager;
        gameManager.RoleLock = roleLock;
        gameManager.PlayerShow = playerShow;
        gameManager.AllCharacter = characters;
        gameManager.PlayerVarManager = playerVar;
        gameManager.WudiMaterial = new Material { name = "Wudi" };
        Set(gameManager, "CoinFlyOjbect", coinFly);
        Set(gameManager, "m_AdsManager", adsManager);
        gameManager.MonsterObj = monster;
        gameManager.DistanceAchievement = new float[] { 100, 200, 500, 1000, 2000, 5000, 10000, 100000 };
        // This holds one flag for each distance threshold, so 8 flags, all false at the start.
        gameManager.DistanceAchievementShow = new bool[gameManager.DistanceAchievement.Length];
        Set(guiManager, "m_GameManager", gameManager);

        // Awake and OnEnable run only here, so every reference wired above is set before any
        // script sees it.
        Engine.Load();
    }

    // ---- helpers ----

    static GameObject Make(string name, Transform parent, Vector3 localPosition)
    {
        // A null parent leaves the object at the scene root, and the position is then in world
        // space.
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>Sets a private [SerializeField] field, as the inspector would.</summary>
    static void Set(object target, string field, object value)
    {
        // Only non-public instance fields found on the runtime type are searched. A name that
        // matches none makes GetField return null, and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Every collider in this scene is made here; trigger boxes are the ones the show command
    /// lists.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// With endEvent given, the clip calls that function at its last moment; the coin fly clips use
    /// this with TimeUpDestroy.
    /// </summary>
    static AnimationClip Clip(string name, float length, string endEvent)
    {
        AnimationClip clip = new AnimationClip { name = name, length = length };
        if (endEvent != null)
            clip.AddEvent(new AnimationEvent { time = length, functionName = endEvent });
        return clip;
    }

    /// <summary>
    /// Each clip is added under its own name, so it can be played by that name.
    /// </summary>
    static Animation Anim(GameObject go, params AnimationClip[] clips)
    {
        Animation animation = go.AddComponent<Animation>();
        foreach (AnimationClip clip in clips)
            animation.AddClip(clip, clip.name);
        return animation;
    }

    static UILabel Label(Transform parent, string name, string text)
    {
        UILabel label = Make(name, parent, Vector3.zero).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static UISlider Slider(Transform parent, string name)
    {
        return Make(name, parent, Vector3.zero).AddComponent<UISlider>();
    }

    // ---- Resources: barriers, coins and props ----

    static void BuildResources()
    {
        // The ground box spans heights 0 to 0.5, the air box 1.0 to 1.8, and the side box 0 to 1.5
        // but only 1.4 wide instead of 3.
        Vector3 ground = new Vector3(0, 0.25f, 0), groundSize = new Vector3(3, 0.5f, 0.4f);
        Vector3 air = new Vector3(0, 1.4f, 0), airSize = new Vector3(3, 0.8f, 0.4f);
        Vector3 side = new Vector3(0, 0.75f, 0), sideSize = new Vector3(1.4f, 1.5f, 0.6f);

        // The fence gets a NewPlayerGuide whose Guide_Jump hint sits 2 up and 3 back and starts
        // hidden; the show command notes when that hint is shown.
        GameObject fence = Barrier("Fence", 0, 0, ground, groundSize);
        NewPlayerGuide guide = fence.AddComponent<NewPlayerGuide>();
        guide.BarrierNamesKey = BarrierNames.Fence;
        guide.BarrierDirectType = BarrierDirectTypes.Jump;
        GameObject hint = Make("Guide_Jump", fence.transform, new Vector3(0, 2, -3));
        Anim(hint, Clip("GuideBlink", 1f, null));
        hint.active = false;
        Set(guide, "m_GuiderGuiObject", hint);

        // The fire particles sit at the air box's height and emit 8 per second.
        GameObject fireChicken = Barrier("FireChicken", 1, 1, air, airSize);
        ParticleSystem fire = Make("Fire", fireChicken.transform, new Vector3(0, 1.4f, 0)).AddComponent<ParticleSystem>();
        fire.emissionRate = 8;
        fireChicken.AddComponent<FireChicken>().FireParticle = fire;

        Barrier("Furnace", 2, 1, side, sideSize);
        Barrier("Hammer", 2, 3, side, sideSize);
        Barrier("Magma", 0, 2, new Vector3(0, 0.1f, 0), new Vector3(3, 0.2f, 1));
        Barrier("Pillars", 0, 0, ground, groundSize);
        Barrier("Sickle", 1, 1, air, airSize);
        Barrier("Spiked", 0, 0, ground, groundSize);

        // The jump row rises along half a sine over 13.5 m. Coin 0 and coin 9 are at height 0.5,
        // and coin 4 is near 1.68. The 15S row weaves up to 0.8 to either side.
        Coins("CoinsJump_10", 10, i => new Vector3(0, 0.5f + 1.2f * (float)Math.Sin(Math.PI * i / 9), 1.5f * i));
        Coins("Coins_10", 10, i => new Vector3(0, 0.5f, 1.5f * i));
        Coins("Coins_15S", 15, i => new Vector3(0.8f * (float)Math.Sin(i * 0.6), 0.5f, 1.5f * i));

        // Each prop prefab carries its own script type, added through the generic helper.
        Prop<PropMagnet>("Item_Citie");
        Prop<PropRocket>("Item_Jiasu");
        Prop<PropTime>("Item_Loudou");
        Prop<PropProtect>("Item_Wudi");
    }

    static GameObject Barrier(string name, int barrierType, int deadType, Vector3 center, Vector3 size)
    {
        // The prefab name and the Resources path share the Barrier_ prefix, such as
        // Barriers/Barrier_Fence.
        GameObject go = Engine.Prefab("Barrier_" + name);
        Barrier barrier = go.AddComponent<Barrier>();
        barrier.BarrierType = barrierType;
        barrier.DeadType = deadType;
        Box(go, center, size, true);
        Engine.AddResource("Barriers/Barrier_" + name, go);
        return go;
    }

    /// <summary>
    /// Each coin is a child with its own 0.6 trigger cube, placed by the place function for indices
    /// 0 to count minus 1.
    /// </summary>
    static void Coins(string name, int count, Func<int, Vector3> place)
    {
        GameObject root = Engine.Prefab(name);
        for (int i = 0; i < count; i++)
        {
            GameObject coin = Make("Coin", root.transform, place(i));
            coin.AddComponent<Coin>();
            Box(coin, Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f), true);
        }
        Engine.AddResource("Coins/" + name, root);
    }

    /// <summary>
    /// The prop's 1 m trigger cube is centred 1 m up, and the prefab is registered under Props/
    /// with its name.
    /// </summary>
    static void Prop<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject go = Engine.Prefab(name);
        go.AddComponent<T>();
        Box(go, new Vector3(0, 1, 0), Vector3.one, true);
        Engine.AddResource("Props/" + name, go);
    }

    /// <summary>
    /// Three 0.5 s clips each call TimeUpDestroy when they end, and the same array is also handed
    /// to the private m_AniClips field.
    /// </summary>
    static GameObject CoinFlyPrefab()
    {
        GameObject go = Engine.Prefab("CoinFly");
        AnimationClip[] clips = new AnimationClip[3];
        for (int i = 0; i < clips.Length; i++)
            clips[i] = Clip("CoinFly" + i, 0.5f, "TimeUpDestroy");
        Anim(go, clips);
        Set(go.AddComponent<CoinFly>(), "m_AniClips", clips);
        return go;
    }

    /// <summary>
    /// Each character starts 30 back on z and gets a Body renderer whose material is named after
    /// it, a SpeedParticle child, a CharacterController and all seven shared clips.
    /// </summary>
    static GameObject Character(string name, CharacterTypes type, PlayerVar clips)
    {
        GameObject go = Engine.Prefab(name);
        go.transform.localPosition = new Vector3(0, 0, -30);
        MeshRenderer body = Make("Body", go.transform, Vector3.zero).AddComponent<MeshRenderer>();
        body.material = new Material { name = name };
        ParticleSystem speed = Make("SpeedParticle", go.transform, Vector3.zero).AddComponent<ParticleSystem>();
        go.AddComponent<CharacterController>();
        Anim(go, clips.BoyRunAnimation, clips.GirlRunAnimation, clips.JumpPoseAnimation, clips.GlideAnimation,
            clips.StandDeadAnimation, clips.RunDeadAnimation, clips.AttackAnimation);
        CharacterControl control = go.AddComponent<CharacterControl>();
        control.PlayerEffectVar = new PlayerEffect { MainRender = body, Speed_Particle = speed };
        control.CharacterType = type;
        return go;
    }

    // ---- roads ----

    /// <summary>A road centred on its origin and RoadSize long along its local +z; a turn (or the
    /// junction) at its centre, where the next road leaves to the left or right.</summary>
    static RoadSetting BuildRoad(GameObject go, RoadDirection direction, float size)
    {
        // The road runs from start to minus start on z. For 88, start is -44; points are placed
        // every 20 from start plus 15, so a forward road gets -29, -9, 11 and 31, and a turn,
        // which stops at -10, gets only -29. For 120 the points are -45, -25, -5, 15 and 35; for
        // 66 they are -18, 2 and 22.
        float start = -size / 2;
        bool turns = direction != RoadDirection.Forward;
        RoadSetting setting = go.AddComponent<RoadSetting>();
        setting.thisRoadDirection = direction;
        setting.RoadSize = size;
        Road road = go.AddComponent<Road>();

        // The Brights cube sits 3 up, with its collider and renderer disabled, and carries a 0.5 s
        // Blink clip.
        GameObject cube = Make("Cube", Make("Brights", go.transform, new Vector3(0, 3, 0)).transform, Vector3.zero);
        Box(cube, Vector3.zero, Vector3.one, false).enabled = false;
        cube.AddComponent<MeshRenderer>().enabled = false;
        Anim(cube, Clip("Blink", 0.5f, null));
        setting.Brights = new[] { cube };

        road.StartRoadPoints = new[]
        {
            Make("StartPoint0", go.transform, new Vector3(0, 0, start)).transform,
            Make("StartPoint1", go.transform, new Vector3(0, 0, start + 10)).transform
        };
        road.RelivePointTransform = Make("RelivePoint", go.transform, new Vector3(0, 0, start + 2)).transform;
        GameObject points = Make("Points", go.transform, Vector3.zero);
        points.AddComponent<DrawGizmos>();
        List<GameObject> allPoints = new List<GameObject>();
        for (float z = start + 15; z <= (turns ? -10 : -start - 10); z += 20)
            allPoints.Add(Make("Point", points.transform, new Vector3(0, 0, z)));
        road.AllPoints = allPoints.ToArray();

        // The RoadEnter trigger is 8 wide and 4 deep, centred 2 past the road's start, at the
        // relive point's z.
        Zone(go, road, "RoadEnter", new Vector3(0, 1, start + 2), new Vector3(8, 2, 4));
        // A forward road keeps this empty array, so TurnRoadPoints is never null.
        road.TurnRoadPoints = new Transform[0];
        if (turns)
        {
            road.TurnRoadPoints = new[]
            {
                Make("TurnPoint0", go.transform, Vector3.zero).transform,
                Make("TurnPoint1", go.transform, new Vector3(direction == RoadDirection.Right ? 10 : -10, 0, 0)).transform
            };
            road.CanTurnDirection = direction == RoadDirection.Left ? AllowTurnDirection.Left
                : direction == RoadDirection.Right ? AllowTurnDirection.Right : AllowTurnDirection.Both;
            // On z, ReadyTurn spans -20 to -2, Turn spans -1 to 1, and HitHall spans 4.5 to 5.5,
            // past the turn centre.
            Zone(go, road, "ReadyTurn", new Vector3(0, 1, -11), new Vector3(8, 2, 18));
            Zone(go, road, "Turn", new Vector3(0, 1, 0), new Vector3(8, 2, 2));
            Zone(go, road, "HitHall", new Vector3(0, 1, 5), new Vector3(8, 2, 1));
        }
        if (direction == RoadDirection.LeftAndRight)
        {
            // A junction gets two loaders at x -12 and 12 on its centre line, and both are set to
            // delete the road.
            Loader(go, "RoadLoaderLeft", new Vector3(-12, 1, 0), RoadDirection.Left, true);
            Loader(go, "RoadLoaderRight", new Vector3(12, 1, 0), RoadDirection.Right, true);
        }
        else
        {
            // Any other road gets one forward loader 8 past its start, at z -36 for an 88 road,
            // set not to delete the road.
            Loader(go, "RoadLoader", new Vector3(0, 1, start + 8), RoadDirection.Forward, false);
        }
        return setting;
    }

    static void Zone(GameObject road, Road roadMain, string name, Vector3 center, Vector3 size)
    {
        // The zone is a child at center, with a trigger box of the given size and a RoadAttribute
        // pointing back to the road's Road component.
        GameObject zone = Make(name, road.transform, center);
        Box(zone, Vector3.zero, size, true);
        zone.AddComponent<RoadAttribute>().RoadMain = roadMain;
    }

    static void Loader(GameObject road, string name, Vector3 position, RoadDirection direction, bool deleteRoad)
    {
        GameObject go = Make(name, road.transform, position);
        // Every loader trigger is 8 wide, 2 high and 2 deep.
        Box(go, Vector3.zero, new Vector3(8, 2, 2), true);
        RoadLoaerTrigger trigger = go.AddComponent<RoadLoaerTrigger>();
        trigger.RoadDirection = direction;
        trigger.isDeleteRoad = deleteRoad;
    }

    // ---- audio ----

    static GameAudioControler Audio()
    {
        GameObject go = new GameObject("GameAudio");
        GameAudioControler audio = go.AddComponent<GameAudioControler>();
        // Every public field of type AudioSource gets its own child object, named after the field,
        // carrying an AudioSource. GlideAudio and HitPropAudio below must be among them.
        foreach (FieldInfo field in typeof(GameAudioControler).GetFields())
            if (field.FieldType == typeof(AudioSource))
                field.SetValue(audio, Make(field.Name, go.transform, Vector3.zero).AddComponent<AudioSource>());
        audio.GlideAudio.clip = new AudioClip { name = "Glide" };
        audio.HitPropAudio.clip = new AudioClip { name = "HitProp" };
        audio.BackGroundAudioClip = new[] { new AudioClip { name = "MenuMusic" }, new AudioClip { name = "GameMusic" } };
        // GlideAudioClip holds the same clip object that GlideAudio plays.
        audio.GlideAudioClip = new[] { audio.GlideAudio.clip };
        audio.JumpAudioClip = Sounds("Jump", 4);
        audio.JumpToGroundClip = Sounds("JumpToGround", 4);
        audio.DeadAudioClip = Sounds("Dead", 15);
        audio.SplatAudioClip = Sounds("Splat", 4);
        audio.HitGoldAudioClip = new AudioClip { name = "HitGold" };
        audio.MonsterAudioClip = new AudioClip { name = "Monster" };
        return audio;
    }

    static AudioClip[] Sounds(string name, int count)
    {
        // The clips are numbered from 0, so Dead makes Dead0 through Dead14.
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
            clips[i] = new AudioClip { name = name + i };
        return clips;
    }

    // ---- GUI screens, in the order of GameGUIManager's Show methods ----

    static GameObject[] Screens()
    {
        return new[]
        {
            Engine.Prefab("Start"), ShopScreen(), PlayingScreen(), PauseScreen(), ResultScreen(),
            Engine.Prefab("Exit"), Engine.Prefab("Rate"), StateScreen(), Engine.Prefab("Setting"), SaveMeScreen()
        };
    }

    static GameObject ShopScreen()
    {
        GameObject go = Engine.Prefab("Shop");
        Shop shop = go.AddComponent<Shop>();
        // There are seven rows. Rows 0 to 3 get info, a level slider and a price. Rows 4 to 6 get
        // info, a buy button, a money label and a gold sprite, and they fill ButtonBuyObject 0 to
        // 2.
        shop.PropSlider = new UISlider[4];
        shop.PropPriceText = new UILabel[4];
        shop.PropInfoText = new UILabel[7];
        shop.ButtonBuyObject = new GameObject[3];
        for (int i = 0; i < 7; i++)
        {
            Transform row = Make("Prop" + i, go.transform, Vector3.zero).transform;
            shop.PropInfoText[i] = Label(row, "Info", "");
            if (i < 4)
            {
                shop.PropSlider[i] = Slider(row, "Level");
                shop.PropPriceText[i] = Label(row, "Price", "");
                continue;
            }
            shop.ButtonBuyObject[i - 4] = Label(row, "Button_Buy", "Buy").gameObject;
            Label(row, "MoneyLabel", "");
            Make("Sprite (UI_Shop_Goldsmall)", row, Vector3.zero).AddComponent<UISprite>().spriteName = "UI_Shop_Goldsmall";
        }
        shop.CoinText = Label(go.transform, "Coins", "");
        return go;
    }

    static GameObject PlayingScreen()
    {
        // The countdown is a separate prefab with a label and its countdown script; the playing
        // screen only holds a reference to it.
        GameObject timer = Engine.Prefab("CountDown");
        timer.AddComponent<UILabel>();
        timer.AddComponent<TimeCountDownAction>();

        GameObject go = Engine.Prefab("Playing");
        PlayingShow show = go.AddComponent<PlayingShow>();
        show.CountDownTimer = timer;
        show.ScoreText = Label(go.transform, "Score", "");
        show.GoldText = Label(go.transform, "Gold", "");
        show.SliderObjects = new GameObject[4];
        show.CoinSlider = new UISlider[4];
        for (int i = 0; i < 4; i++)
        {
            show.CoinSlider[i] = Slider(go.transform, "CoinSlider" + i);
            show.SliderObjects[i] = show.CoinSlider[i].gameObject;
        }
        show.CoinLevel = new[] { 50, 100, 200, 400 };
        // Each set value is the running total of the levels above: 50, 50+100=150, 150+200=350,
        // 350+400=750.
        show.CoinLevelSet = new[] { 50, 150, 350, 750 };
        show.MutipleString = new[] { "x1", "x2", "x3", "x4" };
        show.CoinMultipleLabel = Label(go.transform, "CoinMultiple", "");
        show.PropSprite = Make("PropSprite", go.transform, Vector3.zero).AddComponent<UISprite>();
        show.MeterText = Label(go.transform, "MeterText", "").gameObject;
        Anim(show.MeterText, Clip("MeterShow", 1f, null));
        // The pause button uses a solid box, not a trigger, so the trigger listing skips it.
        show.Button_PauseCollider = Box(Make("Button_Pause", go.transform, Vector3.zero), Vector3.zero, Vector3.one, false);
        go.AddComponent<SetAnchorUICamera>().Anchors = new[]
        {
            Make("AnchorTopLeft", go.transform, new Vector3(-1, 1, 5)).AddComponent<UIAnchor>(),
            Make("AnchorTopRight", go.transform, new Vector3(1, 1, 5)).AddComponent<UIAnchor>()
        };
        return go;
    }

    static GameObject PauseScreen()
    {
        GameObject go = Engine.Prefab("Pause");
        PauseShow show = go.AddComponent<PauseShow>();
        show.PlayerCoinsLabel = Label(go.transform, "Score", "");
        show.DistanceLabel = Label(go.transform, "Distance", "");
        show.GotCoinsLabel = Label(go.transform, "Coins", "");
        return go;
    }

    static GameObject ResultScreen()
    {
        GameObject go = Engine.Prefab("Result");
        RoleManager role = go.AddComponent<RoleManager>();
        // The result screen has two halves, PlayerSelect and GameResult. The score labels and Run
        // again belong to GameResult, and Play belongs to PlayerSelect.
        GameObject select = Make("PlayerSelect", go.transform, Vector3.zero);
        GameObject result = Make("GameResult", go.transform, Vector3.zero);
        role.PlayerCoinsLabel = Label(result.transform, "Score", "");
        role.DistanceLabel = Label(result.transform, "Distance", "");
        role.GotCoinsLabel = Label(result.transform, "Coins", "");
        Set(role, "PlayerSelectObject", select);
        Set(role, "GameResultObject", result);
        Set(role, "Button_Play", Label(select.transform, "Button_Play", "Play").gameObject);
        Set(role, "Button_RunAgain", Label(result.transform, "Button_RunAgain", "Run again").gameObject);
        UICheckbox[] checks = new UICheckbox[4];
        for (int i = 0; i < checks.Length; i++)
            checks[i] = Make("Check" + i, go.transform, Vector3.zero).AddComponent<UICheckbox>();
        Set(role, "PlayerSelectCheck", checks);
        return go;
    }

    static GameObject StateScreen()
    {
        GameObject go = Engine.Prefab("State");
        StatsManager stats = go.AddComponent<StatsManager>();
        stats.BestScore = Label(go.transform, "BestScore", "");
        stats.MostCoins = Label(go.transform, "MostCoins", "");
        stats.FarthestDis = Label(go.transform, "FarthestDistance", "");
        stats.TatolCoins = Label(go.transform, "TotalCoins", "");
        stats.TotalDis = Label(go.transform, "TotalDistance", "");
        return go;
    }

    static GameObject SaveMeScreen()
    {
        GameObject go = Engine.Prefab("SaveMe");
        SaveMe saveMe = go.AddComponent<SaveMe>();
        saveMe.TimeSlider = Slider(go.transform, "TimeSlider");
        saveMe.SavePriceLabel = Label(go.transform, "Price", "");
        return go;
    }
}
