/*
 * Moves a player character along a road with a CharacterController, turning swipes and device tilt
 * into jumps, glides, turns and sideways steering, and counting score, meters and coins. Awake
 * hooks the swipe delegates, which only record a pending direction. Each Update consumes that
 * direction in PlayerInput, applies turns and the prop effects, moves the controller and applies
 * gravity after the move. Most tuning and timer state lives on the GameManager's PlayerVarManager,
 * which this class reads and writes every frame. Trigger and hit methods lead to Dead, which halts
 * the alive branch of Update until SaveMe restores the position and Relive sets the character
 * alive again.
 */
using UnityEngine;
using System.Collections;
public class CharacterControl : MonoBehaviour
{
    /// <summary>
    /// Drives both the animation choice in CharacterAnimationControl and which swipes the input
    /// delegates accept. Falling is only set by DeapFall; Attack is held while grounded until the
    /// attack clip's length has passed.
    /// </summary>
    private enum CharacterState
    {
        Running = 1,
        Jumping = 2,
        Gliding = 3,
        Attack = 4,
        Falling = 5,
    }
    private CharacterController m_Controller;
    private Vector3 m_MoveDirection = Vector3.zero;
    private bool m_IsAlive = true;
    /// <summary>
    /// Pending swipe written by the input delegates and cleared by PlayerInput on the next Update,
    /// so at most one swipe is acted on per frame and a newer swipe overwrites an unconsumed one.
    /// </summary>
    private FingerGestures.SwipeDirection m_CurrentSwipeDirection;
    /// <summary>
    /// Tilt steering vector, perpendicular to m_MoveDirection in the XZ plane and capped at length
    /// 1 by PlayerInput.
    /// </summary>
    private Vector3 m_HorizontalDirection = Vector3.zero;
    /// <summary>
    /// With both pause markers at -50, GetPauseTime returns 0 and GetTime equals Time.time.
    /// </summary>
    private float m_LastPauseTime = -50.0f;
    private float m_LastContinueTime = -50.0f;
    private CollisionFlags m_CollisionFlags;
    private float m_OldMoveSpeed = 1.0f;
    /// <summary>
    /// Road the character last entered. Tilt steering and swipe turns are ignored while it is null.
    /// </summary>
    private Road m_CurrentRoad;
    /// <summary>
    /// Respawn point taken from the current road in RoadEnter and used by SaveMe.
    /// </summary>
    private Vector3 m_RelivePosition = Vector3.zero;
    /// <summary>
    /// Only the most recent prop is tracked; when an effect window ends, the matching GameManager
    /// prop state is cleared only if this still holds that prop type.
    /// </summary>
    private PropType m_CurrentPropType = PropType.None;
    /// <summary>
    /// Stumbling lasts m_StumblingTimeOut seconds after this time. During it Update subtracts
    /// m_StumblingSpeed from the forward speed.
    /// </summary>
    private float m_LastStumblingTime = -50.0f;
    private float m_StumblingTimeOut = 3.0f;
    private float m_StumblingSpeed = 0.0f;
    [HideInInspector]
    public int CurrentCoins = 0;
    [HideInInspector]
    public float CurrentScores = 0f;
    [HideInInspector]
    public float CurrentMeters = 0f;
    [HideInInspector]
    public int CurrentAttacks = 0;
    private GameManager m_GameManager;
    private CharacterState m_CharacterState = CharacterState.Running;
    public PlayerEffect PlayerEffectVar;
    public CharacterTypes CharacterType = CharacterTypes.Girl;
    private SmoothFollow m_CameraFollow;
    /// <summary>
    /// Index of the current 1000-meter band, used to raise MoveSpeed once per band.
    /// </summary>
    private int m_CurrentMeterRate = 0;
    [HideInInspector]
    public bool IsEnterTurnCorner = false;
    private AnimationClip m_CurrentRunAni;
    //Hill Road刷出来的斜坡上的减速系数
    public float HillSpeedRate = 1.0f;
    /// <summary>
    /// Seconds left before the chasing monster is hidden again; counted down in Update even while
    /// dead.
    /// </summary>
    private float m_MonsterFollowTime = 0.0f;
    private bool m_IsMonsterFollow = false;
    private Transform m_MyTransform;
    private FlickerManager m_FlickerManager;
    void Awake()
    {
        // Awake runs before Start, so m_MyTransform and m_GameManager are set here before Start
        // uses them.
        m_GameManager = Camera.mainCamera.GetComponent<GameManager>();
        m_GameManager.MobileInput.FingerUp = delegate()
        {
            // A swipe up is ignored while already jumping, so a jump cannot be retriggered in
            // midair.
            if (m_CharacterState != CharacterState.Jumping)
                m_CurrentSwipeDirection = FingerGestures.SwipeDirection.Up;
        };
        m_GameManager.MobileInput.FingerDown = delegate()
        {
            // A swipe down is only taken while running, so gliding cannot start from a jump, an
            // attack or a fall.
            if (m_CharacterState == CharacterState.Running)
                m_CurrentSwipeDirection = FingerGestures.SwipeDirection.Down;
        };
        m_GameManager.MobileInput.FingerLeft = delegate()
        {
            m_CurrentSwipeDirection = FingerGestures.SwipeDirection.Left;
        };
        m_GameManager.MobileInput.FingerRight = delegate()
        {
            m_CurrentSwipeDirection = FingerGestures.SwipeDirection.Right;
        };
        m_MyTransform = transform;
        // The monster chases this character from the start, at distance 1.5, for the 20 seconds
        // that SetFollowMonster sets.
        m_GameManager.MonsterObj.GetComponent<MonsterFollow>().target = transform;
        SetFollowMonster(1.5f);
        m_GameManager.GameAudioManager.PlayMonsterSound();

        // Keeps the normal material so the effect code can swap back to it after showing
        // WudiMaterial.
        PlayerEffectVar.OldMaterial = PlayerEffectVar.MainRender.material;
        PlayerEffectVar.Speed_Particle.enableEmission = false;
        m_FlickerManager = GameObject.Find("FlickerManager").GetComponent<FlickerManager>();
    }

    /// <summary>
    /// Shows the monster and makes it chase at the given distance for 20 seconds. Update hides it
    /// again when the countdown ends.
    /// </summary>
    void SetFollowMonster(float distance)
    {
        m_GameManager.MonsterObj.SetActiveRecursively(true);
        m_MonsterFollowTime = 20f;
        m_IsMonsterFollow = true;
        m_GameManager.MonsterObj.GetComponent<MonsterFollow>().distance = distance;
    }
    // Use this for initialization
    void Start()
    {
        // The first direction is the character's own forward axis; RoadEnter replaces it with the
        // road's start direction.
        m_MoveDirection = m_MyTransform.TransformDirection(Vector3.forward);
        m_Controller = GetComponent<CharacterController>();
        m_CameraFollow = Camera.mainCamera.GetComponent<SmoothFollow>();
        m_OldMoveSpeed = m_GameManager.PlayerVarManager.MoveSpeed;

        // Any type other than Girl uses the boy run clip.
        if (CharacterType == CharacterTypes.Girl)
        {
            m_CurrentRunAni = m_GameManager.PlayerVarManager.GirlRunAnimation;

        }
        else
        {
            m_CurrentRunAni = m_GameManager.PlayerVarManager.BoyRunAnimation;
        }

    }
    // Update is called once per frame
    void Update()
    {
        if (m_IsAlive)
        {
            // Score grows with time and not with distance, so slow motion and stumbling change
            // score and meters differently.
            CurrentScores += m_GameManager.PlayerVarManager.ScoreAddRate * Time.deltaTime;
            CurrentMeters += m_GameManager.PlayerVarManager.MoveSpeed * Time.deltaTime;
            m_GameManager.m_GUIManager.ShowGameScore((int)CurrentScores);

            // Checked only every 20th frame, so a new band may be noticed up to 19 frames late.
            // Example: CurrentMeters goes from 999 to 1001, (int)(1001/1000) is 1 and differs from
            // 0, so MoveSpeed rises by 0.5 once. The 16 limit is checked before adding, so the
            // speed can reach 16.5.
            if (Time.frameCount % 20 == 0 && m_GameManager.PlayerVarManager.MoveSpeed <= 16f && m_CurrentMeterRate != (int)(CurrentMeters / 1000))
            {
                m_CurrentMeterRate = (int)(CurrentMeters / 1000);
                m_GameManager.PlayerVarManager.MoveSpeed = m_GameManager.PlayerVarManager.MoveSpeed + 0.5f;
            }

            // Input comes first so that a turn chosen this frame is applied by ApplyTurnAround
            // before moving. The auto turns set in ApplyAccelerSpeed and ApplyProtection run after
            // it, so they take effect on the next frame.
            PlayerInput();
            CharacterAnimationControl();
            ApplyTurnAround();
            ApplyCorner();
            ApplyAccelerSpeed();
            ApplySlowSpeed();
            ApplyProtection();
            ApplyMagnet();

            // The rotation is set before moving, so the model faces the direction just chosen by
            // any turn.
            m_MyTransform.rotation = Quaternion.LookRotation(m_MoveDirection);
            // Forward speed is (MoveSpeed - stumbling) × HillSpeedRate × boost rate along
            // m_MoveDirection. Vertical speed and tilt steering are added unscaled. Example: speed
            // 10, stumbling 4, rates 1 gives 6 units per second forward.
            Vector3 moveVector = m_MoveDirection * (m_GameManager.PlayerVarManager.MoveSpeed - m_StumblingSpeed) * HillSpeedRate * m_GameManager.PlayerVarManager.AccelerVar.CurrentAccelerRate + new Vector3(0, m_GameManager.PlayerVarManager.JumpGlideVar.VerticalSpeed, 0) + m_HorizontalDirection * m_GameManager.PlayerVarManager.HorizontalSpeed;
            moveVector *= Time.deltaTime;
            m_CollisionFlags = m_Controller.Move(moveVector);

            // Gravity runs after Move and uses the collision flags from this move, so vertical
            // speed only decreases while the last move did not touch ground below.
            ApplyGravity();

            if (IsGrounded())
            {
                // Landing from a jump resets the apex flag and vertical speed, so the next jump
                // starts from a clean state.
                if (m_CharacterState == CharacterState.Jumping)
                {
                    m_GameManager.PlayerVarManager.JumpGlideVar.JumpingReachedApex = false;
                    m_GameManager.PlayerVarManager.JumpGlideVar.VerticalSpeed = 0f;
                    m_CharacterState = CharacterState.Running;
                    m_CameraFollow.isJump = false;
                    m_GameManager.GameAudioManager.PlayJumpToGroundSound();
                }
                // A glide window still running keeps the state at Gliding on the ground. Otherwise
                // the state returns to Running, unless an attack is still within its clip length.
                if (GetTime() < m_GameManager.PlayerVarManager.JumpGlideVar.LastGlideTime + m_GameManager.PlayerVarManager.JumpGlideVar.GlideTimeout)
                {
                    m_CharacterState = CharacterState.Gliding;

                }
                else if (m_CharacterState != CharacterState.Attack || !IsInTime(m_GameManager.PlayerVarManager.LastAttackTime, m_GameManager.PlayerVarManager.AttackTimeOut))
                {
                    m_CharacterState = CharacterState.Running;
                }
            }

        }
        else
        {
            // Slow motion may still be active at death; normal time is restored once here,
            // together with the camera's side rotation.
            if (Time.timeScale != 1.0f)
            {
                Time.timeScale = 1.0f;
                m_CameraFollow.rotateRight = 0;
            }
            if (m_CharacterState == CharacterState.Falling)
            {
                // A deep fall sinks the body one unit per second in world space after the
                // controller is disabled.
                m_MyTransform.Translate(-Vector3.up * Time.deltaTime, Space.World);
            }

        }

        // This runs whether alive or dead, so a stumble started just before death still expires on
        // time.
        if (IsInTime(m_LastStumblingTime, m_StumblingTimeOut))
        {
            m_StumblingSpeed = 4.0f;

        }
        else
        {
            m_StumblingSpeed = 0.0f;
        }

        if (m_IsMonsterFollow)
        {
            m_MonsterFollowTime -= Time.deltaTime;
            // When the countdown ends, the monster's distance goes back to 10 before it is hidden.
            // SaveMe sets the countdown negative so this branch fires on the next frame.
            if (m_MonsterFollowTime <= 0)
            {
                m_IsMonsterFollow = false;
                m_GameManager.MonsterObj.GetComponent<MonsterFollow>().distance = 10f;
                m_GameManager.MonsterObj.SetActiveRecursively(false);
            }
        }

    }

    void PlayerInput()
    {
        if (m_CurrentSwipeDirection == FingerGestures.SwipeDirection.Up)
        {
            m_CurrentSwipeDirection = FingerGestures.SwipeDirection.None;

            if (m_CharacterState != CharacterState.Jumping)
            {
                m_GameManager.PlayerVarManager.JumpGlideVar.JumpingReachedApex = false;
                // Clearing the glide time ends any glide, so landing returns to Running and not
                // Gliding.
                m_GameManager.PlayerVarManager.JumpGlideVar.LastGlideTime = -50f;
                // Starting speed sqrt(2 × height × gravity) reaches exactly JumpHeight under
                // constant Gravity. Example: height 2 and gravity 20 give sqrt(80), about 8.94
                // units per second.
                m_GameManager.PlayerVarManager.JumpGlideVar.VerticalSpeed = Mathf.Sqrt(2 * m_GameManager.PlayerVarManager.JumpGlideVar.JumpHeight * m_GameManager.PlayerVarManager.JumpGlideVar.Gravity);
                m_CharacterState = CharacterState.Jumping;
                m_GameManager.GameAudioManager.PlayJumpSound();
                m_CameraFollow.isJump = true;
                // The camera is told the jump start height so it can track the jump.
                m_CameraFollow.jumpBeforeY = m_MyTransform.position.y;
            }

        }
        else if (m_CurrentSwipeDirection == FingerGestures.SwipeDirection.Down)
        {
            m_CurrentSwipeDirection = FingerGestures.SwipeDirection.None;
            if (m_CharacterState == CharacterState.Running)
            {
                // The glide window starts now and lasts GlideTimeout; IsGlide and the landing
                // check in Update both read it.
                m_GameManager.PlayerVarManager.JumpGlideVar.LastGlideTime = Time.time;
                m_CharacterState = CharacterState.Gliding;
                m_GameManager.GameAudioManager.PlayGlideSound(m_GameManager.PlayerVarManager.JumpGlideVar.GlideTimeout);
            }

        }
        else if (m_CurrentSwipeDirection == FingerGestures.SwipeDirection.Left)
        {
            m_CurrentSwipeDirection = FingerGestures.SwipeDirection.None;
            // A side swipe only stores a turn request, and only inside a ready-turn zone on a road
            // that allows that side. ApplyTurnAround acts on it once the Turn trigger is reached.
            if (m_GameManager.PlayerVarManager.TurnVar.IsEnterReadyTurn && m_CurrentRoad != null)
            {
                if (m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Left || m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Both)
                {
                    m_GameManager.PlayerVarManager.TurnVar.CurrentTurnState = PlayerTurnState.Left;
                }
            }

        }
        else if (m_CurrentSwipeDirection == FingerGestures.SwipeDirection.Right)
        {
            m_CurrentSwipeDirection = FingerGestures.SwipeDirection.None;
            if (m_GameManager.PlayerVarManager.TurnVar.IsEnterReadyTurn && m_CurrentRoad != null)
            {
                if (m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Right || m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Both)
                {
                    m_GameManager.PlayerVarManager.TurnVar.CurrentTurnState = PlayerTurnState.Right;
                }
            }

        }

        // The vector (-ay × dz, ay × dx) is perpendicular to the move direction. Example: moving
        // along +z with acceleration.y 0.5 and sensitivity 1 gives x = -0.5, z = 0, a push toward
        // -x.
        m_HorizontalDirection.x = -Input.acceleration.y * m_MoveDirection.z * GlobalVariables.SensitivityValue;
        m_HorizontalDirection.z = Input.acceleration.y * m_MoveDirection.x * GlobalVariables.SensitivityValue;
        if (IsEnterTurnCorner || m_CurrentRoad == null)
        {
            m_HorizontalDirection = Vector3.zero;
        }
        // Steering is capped at unit length, so HorizontalSpeed is the largest sideways speed.
        if (m_HorizontalDirection.magnitude > 1)
        {
            m_HorizontalDirection.Normalize();
        }
    }
    void ApplyCoinEffect()
    {

    }
    void ApplyCorner()
    {
    }
    void ApplyTurnAround()
    {
        // A turn needs both the Turn trigger and a stored direction. The trigger flag and the
        // ready flag are cleared either way, so one turn zone yields at most one turn.
        if (m_GameManager.PlayerVarManager.TurnVar.IsEnterTurn && m_GameManager.PlayerVarManager.TurnVar.CurrentTurnState != PlayerTurnState.None)
        {
            m_GameManager.PlayerVarManager.TurnVar.IsEnterTurn = false;
            m_GameManager.PlayerVarManager.TurnVar.IsEnterReadyTurn = false;
            if (m_CurrentRoad != null && m_CurrentRoad.TurnRoadPoints.Length >= 2)
            {
                Vector3 d;
                // On a Both road the two turn points define a line, and a right turn walks it
                // backwards. A left turn, or any turn on a one-way road, walks from point 0 to
                // point 1.
                if (m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Both && m_GameManager.PlayerVarManager.TurnVar.CurrentTurnState == PlayerTurnState.Right)
                {
                    //选择左转右转方向
                    d = m_CurrentRoad.TurnRoadPoints[0].position - m_CurrentRoad.TurnRoadPoints[1].position;
                }
                else
                {
                    d = m_CurrentRoad.TurnRoadPoints[1].position - m_CurrentRoad.TurnRoadPoints[0].position;
                }
                m_MoveDirection = d.normalized;
            }
            // The request is always cleared, including when the road has fewer than two turn
            // points and the direction stays unchanged.
            m_GameManager.PlayerVarManager.TurnVar.CurrentTurnState = PlayerTurnState.None;
        }
    }
    void ApplyAccelerSpeed()
    {
        //加速
        if (IsInMeters(m_GameManager.PlayerVarManager.AccelerVar.LastAccelerMeters, m_GameManager.PlayerVarManager.AccelerVar.AccelerMeters))
        {
            m_GameManager.PlayerVarManager.AccelerVar.CurrentAccelerRate = m_GameManager.PlayerVarManager.AccelerVar.AccelerRate;
            // While boosted, the character turns by itself at a Turn trigger: left on a left-only
            // road, right on a right or Both road.
            if (m_GameManager.PlayerVarManager.TurnVar.IsEnterTurn && m_CurrentRoad != null)
            {
                if (m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Left)
                {
                    m_GameManager.PlayerVarManager.TurnVar.CurrentTurnState = PlayerTurnState.Left;
                }
                else if (m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Right || m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Both)
                {
                    m_GameManager.PlayerVarManager.TurnVar.CurrentTurnState = PlayerTurnState.Right;
                }
            }
            //设置特效

            if (IsInMeters(m_GameManager.PlayerVarManager.AccelerVar.LastAccelerMeters, m_GameManager.PlayerVarManager.AccelerVar.AccelerMeters - 50))
            {
                //渐显
                m_FlickerManager.SetCubesEnable(true);
                PlayerEffectVar.Speed_Particle.enableEmission = true;
                PlayerEffectVar.MainRender.material = m_GameManager.WudiMaterial;
                PlayerEffectVar.SpeedBlinkState = 1;//正常显示
            }
            else
            {
                // The blink coroutine starts only when the state first becomes 2, so one coroutine
                // runs per boost ending.
                if (PlayerEffectVar.SpeedBlinkState != 2)
                {
                    PlayerEffectVar.SpeedBlinkState = 2;//开始闪烁
                    m_FlickerManager.SetCubesBlink(true);
                    StartCoroutine(BlinkSpeedEffect());
                }

            }

        }
        else
        {
            m_GameManager.PlayerVarManager.AccelerVar.CurrentAccelerRate = 1;
            PlayerEffectVar.Speed_Particle.enableEmission = false;
            // The material is restored only if protection is not also active, because both effects
            // share the WudiMaterial look.
            if (!IsInMeters(m_GameManager.PlayerVarManager.ProtectVar.LastProtectMeters, m_GameManager.PlayerVarManager.ProtectVar.ProtectMeters))
            {
                m_FlickerManager.SetCubesEnable(false);
                PlayerEffectVar.MainRender.material = PlayerEffectVar.OldMaterial;
            }
            // Setting the state to 0 makes BlinkSpeedEffect's loop end on its next check.
            if (PlayerEffectVar.SpeedBlinkState != 0)
            {
                PlayerEffectVar.SpeedBlinkState = 0;//关闭特效
            }
            if (m_CurrentPropType == PropType.火箭)
            {
                m_CurrentPropType = PropType.None;
                m_GameManager.SetCurrentPropType(PropType.火箭, false);
            }
        }
    }
    /// <summary>
    /// Toggles the speed particles and the material together every 0.3 seconds of scaled time,
    /// until the blink state leaves 2 or the character dies.
    /// </summary>
    IEnumerator BlinkSpeedEffect()
    {
        while (PlayerEffectVar.SpeedBlinkState == 2 && m_IsAlive)
        {
            if (PlayerEffectVar.Speed_Particle.enableEmission)
            {
                PlayerEffectVar.Speed_Particle.enableEmission = false;
                PlayerEffectVar.MainRender.material = PlayerEffectVar.OldMaterial;
            }
            else
            {
                PlayerEffectVar.Speed_Particle.enableEmission = true;
                PlayerEffectVar.MainRender.material = m_GameManager.WudiMaterial;
            }
            yield return new WaitForSeconds(0.3f);
        }

    }
    void ApplySlowSpeed()
    {
        //慢放
        if (IsInTime(m_GameManager.PlayerVarManager.SlowVar.LastSlowTime, m_GameManager.PlayerVarManager.SlowVar.SlowTimeOut))
        {
            // Slow motion scales the whole game through Time.timeScale, not only this character.
            Time.timeScale = m_GameManager.PlayerVarManager.SlowVar.SlowRate;
        }
        else
        {
            Time.timeScale = 1.0f;
            if (m_CurrentPropType == PropType.沙漏)
            {
                m_CurrentPropType = PropType.None;
                m_GameManager.SetCurrentPropType(PropType.沙漏, false);
            }

        }
    }
    void ApplyProtection()
    {
        //无敌
        if (IsInMeters(m_GameManager.PlayerVarManager.ProtectVar.LastProtectMeters, m_GameManager.PlayerVarManager.ProtectVar.ProtectMeters))
        {
            // Like the rocket, protection is solid except for its last 50 meters, which blink.
            if (IsInMeters(m_GameManager.PlayerVarManager.ProtectVar.LastProtectMeters, m_GameManager.PlayerVarManager.ProtectVar.ProtectMeters - 50))
            {
                PlayerEffectVar.MainRender.material = m_GameManager.WudiMaterial;
                m_FlickerManager.SetCubesEnable(true);
                PlayerEffectVar.WutiBlinkState = 1;
            }
            else
            {
                if (PlayerEffectVar.WutiBlinkState != 2)
                {
                    PlayerEffectVar.WutiBlinkState = 2;
                    m_FlickerManager.SetCubesBlink(true);
                    StartCoroutine(BlinkProtectEffect());
                }
            }
            // Protection also turns the character by itself at a Turn trigger, by the same rule as
            // the boost.
            if (m_GameManager.PlayerVarManager.TurnVar.IsEnterTurn && m_CurrentRoad != null)
            {
                if (m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Left)
                {
                    m_GameManager.PlayerVarManager.TurnVar.CurrentTurnState = PlayerTurnState.Left;
                }
                else if (m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Right || m_CurrentRoad.CanTurnDirection == AllowTurnDirection.Both)
                {
                    m_GameManager.PlayerVarManager.TurnVar.CurrentTurnState = PlayerTurnState.Right;
                }
            }

        }
        else
        {
            // Restores the normal look only if the rocket effect is not running, which would still
            // need WudiMaterial.
            if (!IsInMeters(m_GameManager.PlayerVarManager.AccelerVar.LastAccelerMeters, m_GameManager.PlayerVarManager.AccelerVar.AccelerMeters))
            {
                m_FlickerManager.SetCubesEnable(false);
                PlayerEffectVar.MainRender.material = PlayerEffectVar.OldMaterial;
            }

            if (PlayerEffectVar.WutiBlinkState != 0)
            {
                PlayerEffectVar.WutiBlinkState = 0;
            }
            if (m_CurrentPropType == PropType.保护罩)
            {
                m_CurrentPropType = PropType.None;
                m_GameManager.SetCurrentPropType(PropType.保护罩, false);
            }
        }
    }
    /// <summary>
    /// Alternates the normal material and WudiMaterial every 0.3 seconds, starting with the normal
    /// one, until the blink state leaves 2 or the character dies.
    /// </summary>
    IEnumerator BlinkProtectEffect()
    {
        bool blinkState = false;
        while (PlayerEffectVar.WutiBlinkState == 2 && m_IsAlive)
        {

            if (!blinkState)
            {
                blinkState = true;
                PlayerEffectVar.MainRender.material = PlayerEffectVar.OldMaterial;
            }
            else
            {
                blinkState = false;
                PlayerEffectVar.MainRender.material = m_GameManager.WudiMaterial;
            }
            yield return new WaitForSeconds(0.3f);
        }
    }
    void ApplyMagnet()
    {
        //吸铁石
        if (IsInTime(m_GameManager.PlayerVarManager.MagnetVar.LastMagnetTime, m_GameManager.PlayerVarManager.MagnetVar.MagnetTimeOut))
        {
        }
        else
        {
            // The magnet window is time based. Once it ends, the magnet prop is cleared only if it
            // is still the current prop.
            if (m_CurrentPropType == PropType.吸铁石)
            {
                m_CurrentPropType = PropType.None;
                m_GameManager.SetCurrentPropType(PropType.吸铁石, false);
            }
        }
    }
    IEnumerator BlinkMagnetEffect()
    {
        yield return new WaitForSeconds(0.3f);
    }

    void ApplyGravity()
    {
        // The apex is marked the first frame that vertical speed drops to zero or below during a
        // jump. From then on the jump pose plays in reverse.
        if (m_CharacterState == CharacterState.Jumping && !m_GameManager.PlayerVarManager.JumpGlideVar.JumpingReachedApex && (m_GameManager.PlayerVarManager.JumpGlideVar.VerticalSpeed <= 0.0f))
        {
            m_GameManager.PlayerVarManager.JumpGlideVar.JumpingReachedApex = true;
        }
        if (!IsGrounded())
        {
            // Only airborne frames lose speed. Example: gravity 20 at 60 frames per second removes
            // about 0.33 units per second each frame.
            m_GameManager.PlayerVarManager.JumpGlideVar.VerticalSpeed -= m_GameManager.PlayerVarManager.JumpGlideVar.Gravity * Time.deltaTime;
        }
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {

    }

    /// <summary>
    /// 道路区域：按触发器的名字进入道路、准备转弯、转弯或撞墙
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Triggers without a RoadAttribute are ignored. The rest are told apart only by their
        // GameObject name; any other name does nothing.
        RoadAttribute roadAttribute = other.gameObject.GetComponent<RoadAttribute>();
        if (roadAttribute == null)
            return;
        switch (other.gameObject.name)
        {
            case "RoadEnter":
                RoadEnter(roadAttribute.RoadMain);
                break;
            case "ReadyTurn":
                // Arms the swipe turn window that PlayerInput checks.
                m_GameManager.PlayerVarManager.TurnVar.IsEnterReadyTurn = true;
                break;
            case "Turn":
                // ApplyTurnAround acts on this once a turn direction is stored, by swipe or by an
                // effect's auto turn.
                m_GameManager.PlayerVarManager.TurnVar.IsEnterTurn = true;
                break;
            case "HitHall":
                HitHall();
                break;
        }
    }

    public void RoadEnter(Road road)
    {
        // The new road becomes the respawn source, and the direction snaps to its start points
        // when it has at least two.
        m_CurrentRoad = road;
        m_RelivePosition = road.RelivePointTransform.position;
        if (m_CurrentRoad.StartRoadPoints.Length >= 2)
        {
            Vector3 d = m_CurrentRoad.StartRoadPoints[1].position - m_CurrentRoad.StartRoadPoints[0].position;
            m_MoveDirection = d.normalized;
            Debug.Log("进入新的道路区域啦！！！name:" + road.gameObject.name);
        }

    }

    public void CornerEnter()
    {
        // Entering or ending a corner both restart CornerIndex at 0.
        m_GameManager.PlayerVarManager.CornerVariable.IsEnterCorner = true;
        m_GameManager.PlayerVarManager.CornerVariable.IsEndCorner = false;
        m_GameManager.PlayerVarManager.CornerVariable.CornerIndex = 0;
    }

    public void CornerEnd()
    {
        m_GameManager.PlayerVarManager.CornerVariable.IsEnterCorner = false;
        m_GameManager.PlayerVarManager.CornerVariable.IsEndCorner = true;
        m_GameManager.PlayerVarManager.CornerVariable.CornerIndex = 0;
    }

    public void DeapFall()
    {
        // Animation is stopped, not switched, and the Falling state makes Update sink the body
        // after death.
        GetComponent<Animation>().Stop();
        m_CharacterState = CharacterState.Falling;
        Dead(DeadType.DeapFall);
    }
    public void HitHall()
    {
        // A rocket or protection window saves the character except in its last meter, hence the
        // -1.
        if (!IsInMeters(m_GameManager.PlayerVarManager.AccelerVar.LastAccelerMeters, m_GameManager.PlayerVarManager.AccelerVar.AccelerMeters - 1) && !IsInMeters(m_GameManager.PlayerVarManager.ProtectVar.LastProtectMeters, m_GameManager.PlayerVarManager.ProtectVar.ProtectMeters - 1))
        {
            GetComponent<Animation>().Play(m_GameManager.PlayerVarManager.StandDeadAnimation.name);
            Dead(DeadType.HitHall);
        }
    }
    /// <summary>
    /// Unlike HitHall, no prop effect prevents this death.
    /// </summary>
    public void HitSpiked()
    {
        GetComponent<Animation>().Play(m_GameManager.PlayerVarManager.StandDeadAnimation.name);
        Dead(DeadType.HitHall);
    }
    /// <summary>
    /// Hits the barrier.
    /// </summary>
    /// <param name="deadType">0:由飞跳障碍物跳碰撞;1:由穿越障碍物地面碰撞;</param>
    public void HitBarrier(int deadType)
    {
        // Barrier hits do nothing while either protection or the rocket is active, including their
        // final meters.
        if (!IsInMeters(m_GameManager.PlayerVarManager.ProtectVar.LastProtectMeters, m_GameManager.PlayerVarManager.ProtectVar.ProtectMeters) && !IsInMeters(m_GameManager.PlayerVarManager.AccelerVar.LastAccelerMeters, m_GameManager.PlayerVarManager.AccelerVar.AccelerMeters))
        {

            // Type 2 ends as a deep fall and type 3 as a monster hit. Every other value dies with
            // the WaterFall sound; only 0 plays the run death clip.
            if (deadType == 2)//大洞
            {
                DeapFall();
            }
            else if (deadType == 3)//怪兽障碍
            {
                m_GameManager.GameAudioManager.PlayMonsterSound();
                Camera.main.GetComponent<CameraShake>().Shake();
                // The first monster hit only stumbles the character for 3 seconds and brings the
                // monster in at distance 1. A second hit while it still follows is fatal.
                if (!m_IsMonsterFollow)
                {
                    m_LastStumblingTime = Time.time;//表示角色将要跌倒的时间
                    m_GameManager.GameAudioManager.PlaySplatSound();
                    SetFollowMonster(1f);
                }
                else
                {
                    GetComponent<Animation>().Play(m_GameManager.PlayerVarManager.StandDeadAnimation.name);
                    Dead(DeadType.BarrierHit);
                }
            }
            else
            {
                if (deadType == 0)
                {
                    GetComponent<Animation>().Play(m_GameManager.PlayerVarManager.RunDeadAnimation.name);
                }
                else
                {
                    GetComponent<Animation>().Play(m_GameManager.PlayerVarManager.StandDeadAnimation.name);
                }
                Dead(DeadType.WaterFall);
            }



        }

    }

    void Dead(DeadType type)
    {
        // Disabling the controller stops collisions and moves, and clearing the camera target
        // freezes the view.
        m_IsAlive = false;
        gameObject.GetComponent<CharacterController>().enabled = false;
        Camera.main.GetComponent<SmoothFollow>().target = null;
        m_GameManager.GameAudioManager.PlayDeathSound(type);
        // The save-me screen waits for the run death clip's length plus 0.3 seconds, whichever
        // death clip was played.
        StartCoroutine(m_GameManager.ShowSaveMe((int)CurrentScores, (int)CurrentMeters, CurrentCoins, GetComponent<Animation>()[m_GameManager.PlayerVarManager.RunDeadAnimation.name].length + 0.3f));
        Handheld.Vibrate();
    }

    /// <summary>
    /// Resets every effect timer so no prop or turn state survives the death, then respawns at the
    /// road's relive point. It leaves m_IsAlive false; Relive sets it again.
    /// </summary>
    public void SaveMe()
    {
        if (m_GameManager.PlayerVarManager.TurnVar.IsEnterTurn)
            m_GameManager.PlayerVarManager.TurnVar.IsEnterTurn = false;
        if (m_GameManager.PlayerVarManager.TurnVar.IsEnterReadyTurn)
            m_GameManager.PlayerVarManager.TurnVar.IsEnterReadyTurn = false;
        m_GameManager.PlayerVarManager.MagnetVar.LastMagnetTime = -50f;
        m_GameManager.PlayerVarManager.AccelerVar.LastAccelerMeters = -1000f;
        m_GameManager.PlayerVarManager.ProtectVar.LastProtectMeters = -1000f;
        m_GameManager.PlayerVarManager.SlowVar.LastSlowTime = -50;
        m_GameManager.PlayerVarManager.JumpGlideVar.LastGlideTime = -50f;
        m_GameManager.PlayerVarManager.JumpGlideVar.JumpingReachedApex = false;
        m_GameManager.PlayerVarManager.JumpGlideVar.VerticalSpeed = 0f;
        m_CameraFollow.isJump = false;
        m_LastStumblingTime = -50f;
        // A negative countdown hides the monster on the next Update if it was following.
        m_MonsterFollowTime = -10f;
        PlayerEffectVar.Speed_Particle.enableEmission = false;
        PlayerEffectVar.MainRender.material = PlayerEffectVar.OldMaterial;
        gameObject.GetComponent<CharacterController>().enabled = true;
        m_MyTransform.position = m_RelivePosition;
        Camera.main.GetComponent<SmoothFollow>().target = m_MyTransform;
        // This later assignment wins over the -1000 reset above. The revived character is
        // protected for the next 100 meters: solid for 50, then blinking.
        m_GameManager.PlayerVarManager.ProtectVar.LastProtectMeters = CurrentMeters;
        m_GameManager.PlayerVarManager.ProtectVar.ProtectMeters = 100;
        GetComponent<Animation>().Play(m_CurrentRunAni.name);
        // The facing is realigned to the current road's start direction. This reads m_CurrentRoad
        // with no null check, so a road must have been entered before SaveMe.
        if (m_CurrentRoad.StartRoadPoints.Length >= 2)
        {
            Vector3 d = m_CurrentRoad.StartRoadPoints[1].position - m_CurrentRoad.StartRoadPoints[0].position;
            m_MoveDirection = d.normalized;
            m_MyTransform.rotation = Quaternion.LookRotation(m_MoveDirection);
        }
        m_CharacterState = CharacterState.Running;


    }
    public void Relive()
    {
        m_IsAlive = true;
    }

    public void EatProtection()
    {
        // Protection cancels any rocket, so the two distance effects never overlap after a pickup.
        m_GameManager.PlayerVarManager.AccelerVar.LastAccelerMeters = -1000f;
        m_GameManager.PlayerVarManager.ProtectVar.LastProtectMeters = CurrentMeters;
        // GetPropTime's value is used here as meters, since the window is checked against
        // CurrentMeters.
        m_GameManager.PlayerVarManager.ProtectVar.ProtectMeters = m_GameManager.GetPropTime(PropType.保护罩);
        m_GameManager.SetCurrentPropType(PropType.保护罩, true);
        m_CurrentPropType = PropType.保护罩;
        m_GameManager.GameAudioManager.PlayHitPropSound();
    }
    public void EatTimeFunnel()
    {
        // Unlike rocket and protection, slow motion is measured in seconds.
        m_GameManager.PlayerVarManager.SlowVar.LastSlowTime = Time.time;
        m_GameManager.PlayerVarManager.SlowVar.SlowTimeOut = m_GameManager.GetPropTime(PropType.沙漏);
        m_GameManager.SetCurrentPropType(PropType.沙漏, true);
        m_CurrentPropType = PropType.沙漏;


        m_GameManager.GameAudioManager.PlayHitPropSound();
    }
    public void EatMagnet()
    {
        m_GameManager.PlayerVarManager.MagnetVar.LastMagnetTime = Time.time;
        m_GameManager.PlayerVarManager.MagnetVar.MagnetTimeOut = m_GameManager.GetPropTime(PropType.吸铁石);
        m_GameManager.SetCurrentPropType(PropType.吸铁石, true);
        m_CurrentPropType = PropType.吸铁石;
        m_GameManager.GameAudioManager.PlayHitPropSound();
    }
    public void EatRocket()
    {
        // The rocket cancels any protection in the same way that protection cancels the rocket.
        m_GameManager.PlayerVarManager.ProtectVar.LastProtectMeters = -1000f;
        m_GameManager.PlayerVarManager.AccelerVar.LastAccelerMeters = CurrentMeters;
        m_GameManager.PlayerVarManager.AccelerVar.AccelerMeters = m_GameManager.GetPropTime(PropType.火箭);
        m_GameManager.SetCurrentPropType(PropType.火箭, true);
        m_CurrentPropType = PropType.火箭;

        m_GameManager.GameAudioManager.PlayHitPropSound();
    }
    public void AttackNurse()
    {
        CurrentAttacks += 1;
        // Clearing the glide time below keeps the landing check from switching to Gliding. Attack
        // then lasts as long as the attack clip.
        m_CharacterState = CharacterState.Attack;
        GetComponent<Animation>().Stop();
        GetComponent<Animation>().Play(m_GameManager.PlayerVarManager.AttackAnimation.name);

        m_GameManager.PlayerVarManager.JumpGlideVar.LastGlideTime = -50f;
        m_GameManager.PlayerVarManager.LastAttackTime = Time.time;
        m_GameManager.PlayerVarManager.AttackTimeOut = GetComponent<Animation>()[m_GameManager.PlayerVarManager.AttackAnimation.name].length;
        m_GameManager.GameAudioManager.PlayAttackSound();

    }

    public void EatCoin(int coinValue)
    {
        CurrentCoins += coinValue;
        m_GameManager.GameAudioManager.PlayHitGoldSound();
        m_GameManager.m_GUIManager.ShowGameGold(CurrentCoins);
        m_GameManager.CoinFlys();
    }



    public bool IsGrounded()
    {
        return (m_CollisionFlags & CollisionFlags.Below) != 0;
    }
    private void CharacterAnimationControl()
    {
        if (m_CharacterState == CharacterState.Running)
        {

            // Run clip speed follows actual controller speed. Example: 12 units per second plays
            // the clip at 1.2.
            GetComponent<Animation>()[m_CurrentRunAni.name].speed = m_Controller.velocity.magnitude / 10f;
            GetComponent<Animation>()[m_CurrentRunAni.name].wrapMode = WrapMode.Loop;
            GetComponent<Animation>().CrossFade(m_CurrentRunAni.name);
        }
        else if (m_CharacterState == CharacterState.Jumping)
        {

            // After the apex the same jump pose plays backwards at LandAnimationSpeed, so one clip
            // serves both rise and landing.
            GetComponent<Animation>()[m_GameManager.PlayerVarManager.JumpPoseAnimation.name].speed = m_GameManager.PlayerVarManager.JumpGlideVar.JumpingReachedApex ? -m_GameManager.PlayerVarManager.JumpGlideVar.LandAnimationSpeed : m_GameManager.PlayerVarManager.JumpGlideVar.JumpAnimationSpeed;
            GetComponent<Animation>().Play(m_GameManager.PlayerVarManager.JumpPoseAnimation.name);
        }
        else if (m_CharacterState == CharacterState.Gliding)
        {
            GetComponent<Animation>()[m_GameManager.PlayerVarManager.GlideAnimation.name].speed = m_GameManager.PlayerVarManager.JumpGlideVar.GlideMaxAnimationSpeed + 1;
            GetComponent<Animation>().Play(m_GameManager.PlayerVarManager.GlideAnimation.name);
        }
    }
    private float GetTime()
    {
        // Game time minus the time spent paused. IsInTime compares all time-based windows against
        // it.
        return Time.time - GetPauseTime();
    }

    private float GetPauseTime()
    {
        float v = 0;
        // If the last continue is at or after the last pause, the pause is over and lasted
        // continue minus pause. Otherwise the game is still paused and the pause runs until now.
        if (m_LastContinueTime >= m_LastPauseTime)
        {
            v = m_LastContinueTime;
        }
        else
        {
            v = Time.time;
        }
        return v - m_LastPauseTime;
    }

    private bool IsInTime(float lastTime, float timeOut)
    {


        // The window includes its end point. Example: lastTime 10 and timeOut 3 give true up to
        // and including game time 13.
        if (lastTime + timeOut >= GetTime())
        {
            return true;
        }
        return false;
    }
    private bool IsInMeters(float lastMeters, float metersOut)
    {
        // After a reset to -1000, any window shorter than 1000 meters tests false, since
        // CurrentMeters starts at 0 and only grows.
        if (lastMeters + metersOut >= CurrentMeters)
        {
            return true;
        }
        return false;
    }
    public bool IsInMagnetTime()
    {
        return IsInTime(m_GameManager.PlayerVarManager.MagnetVar.LastMagnetTime, m_GameManager.PlayerVarManager.MagnetVar.MagnetTimeOut);
    }
    public bool IsGlide()
    {
        return IsInTime(m_GameManager.PlayerVarManager.JumpGlideVar.LastGlideTime, m_GameManager.PlayerVarManager.JumpGlideVar.GlideTimeout);
    }
    public bool IsAlive()
    {
        return m_IsAlive;
    }
}
