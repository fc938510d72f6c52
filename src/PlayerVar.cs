/*
 * Plain data objects for the runner's turning, corners, jumping, speed changes and prop timers,
 * gathered under PlayerVar, plus BarrierObjects for loaded prefabs and PlayerEffect for visual
 * effect settings. Fields marked NonSerialized are runtime state that Unity does not save, so they
 * start at the values written here; the other fields can be tuned in the Inspector.
 * GameManager.GameInit replaces PlayerVar's nested objects with new instances on every run, so
 * those tuned values fall back to these code defaults.
 */
using System.Collections; using UnityEngine;  [System.Serializable] public class CornerVariables { 
	
	//角落角色相关
    [System.NonSerialized]
    public bool IsEnterCorner = false;//是否进入转角     

    [System.NonSerialized]
    public bool IsEndCorner = false;             //转角是否结束
    [System.NonSerialized]
    public int CornerIndex;   //转角方向索引
    [System.NonSerialized]
    public Vector3 CornerForward = Vector3.zero;  //转角前方向
    [System.NonSerialized]
    public Vector3 CornerToOther = Vector3.zero;  //转角到达方向
    [System.NonSerialized]
    public Vector3 NewCornerMoveDirection = Vector3.zero;  //转角移动的新方向
    /// <summary>
    /// Serialized, but reset to 3 whenever GameInit creates a new CornerVariables.
    /// </summary>
    public float SmoothSpeed = 3f;   					// 转角平滑系数， 数值越大到达转后目标点的时间越长
}

 /// <summary>
 /// Not marked Serializable, so Unity neither shows nor saves it; it only holds runtime turn flags.
 /// </summary>
 public class TurnVar
{
    public PlayerTurnState CurrentTurnState= PlayerTurnState.None;   //当前的转弯状态
    public bool   IsEnterReadyTurn ;   //是否进入转弯准备区域
    public bool IsEnterTurn ;     //是否进入转弯
}

[System.Serializable]
public class AccelerVar
{
	//加速相关
	[System.NonSerialized]
	public float LastAccelerMeters = -50;//加速剩余米数
	
	[System.NonSerialized]
    public float AccelerMeters = 5;//加速持续行驶米数
	/// <summary>
	/// Serialized multiplier; CurrentAccelerRate starts at 1.
	/// </summary>
	public float AccelerRate = 1.5f;         //    加速系数
    [System.NonSerialized]
	public float CurrentAccelerRate = 1;
}

[System.Serializable]
public class SlowVar
{
	/// <summary>
	/// Start values of -50 here and in the other timer and meter fields lie before time zero.
	/// </summary>
	[System.NonSerialized]
	public float LastSlowTime = -50;//上次减速开始时间
	
	[System.NonSerialized]
	public float SlowTimeOut = 5;//减速时间
	
	public float SlowRate = 0.5f;//    减速系数
}
 
 //路基模型对象
    public class BarrierObjects
    {
        /// <summary>
        /// Filled by GameManager.Awake from Resources paths; a path that fails to load leaves its
        /// field null.
        /// </summary>
        [HideInInspector]
        public UnityEngine.GameObject Pre_JumpCoins;   //跳跃金币的模型
        [HideInInspector]
        public UnityEngine.GameObject Pre_CurveCoins;   //曲线金币的模型
        [HideInInspector]
        public UnityEngine.GameObject Pre_StraightCoins;   //直线行走金币的模型
        [HideInInspector]
        public UnityEngine.GameObject Pre_Fence;   // 栅栏 障碍的模型  地面  跳跃
        [HideInInspector]
        public UnityEngine.GameObject Pre_FireChicken;   //烤鸡 障碍的模型   半空中  低头
        [HideInInspector]
        public UnityEngine.GameObject Pre_Furnace;     //暖炉 障碍的模型
        [HideInInspector]
        public UnityEngine.GameObject Pre_Magma;     //岩浆 障碍的模型         地面 
        [HideInInspector]
        public UnityEngine.GameObject Pre_Pillars;     //路障 障碍的模型     地面 跳跃
        [HideInInspector]
        public UnityEngine.GameObject Pre_Sickle;     //镰刀 障碍的模型  半空中 
        [HideInInspector]
        public UnityEngine.GameObject Pre_Spiked;     // 地刺 障碍的模型  地面    跳跃
        [HideInInspector]
        public UnityEngine.GameObject Pre_Hammer;     //   大锤 障碍的模型   半空中  地面  移动   跳跃
        [HideInInspector]
        public UnityEngine.GameObject Pre_Protection;   //保护  道具模型
        [HideInInspector]
        public UnityEngine.GameObject Pre_Jiasu;        //加速的道具模型
        [HideInInspector]
        public UnityEngine.GameObject Pre_TimeFunnel;  //沙漏  道具模型  
        [HideInInspector]
        public UnityEngine.GameObject Pre_Magnet;   //金钱吸引 道具模型
    }
 
[System.Serializable]
    public class PlayerEffect
    {
        //玩家的动画效果
        //灼烧部分
        [HideInInspector]
        public Material OldMaterial;
        public ParticleSystem Speed_Particle;
        [HideInInspector]
        public byte SpeedBlinkState = 0;


        //无敌部分
        public Renderer MainRender;    //需要闪烁的玩家渲染器
        [HideInInspector]
        public byte WutiBlinkState = 0;

    }
 
 [System.Serializable] public class JumpGlideVar { 
	//2 跳跃滑翔相关参数
    [System.NonSerialized]
    // 玩家跳跃的垂直方向上的速度
    public float VerticalSpeed =0 ; 
    [System.NonSerialized]
    //玩家是否到达跳跃的顶点
    public bool JumpingReachedApex = false;
    /// <summary>
    /// Serialized tuning values, reset to 20 and 0.7 whenever GameInit builds a new JumpGlideVar.
    /// </summary>
    public float Gravity = 20.0f; // 玩家受到的重力加速度
    public float JumpHeight = 0.7f;//跳跃高度
    public float GlideTimeout = 0.9f;          //   滑翔的时间限制

    [System.NonSerialized]
    public float LastGlideTime = -50f;         //   上次滑翔时间
    public float JumpAnimationSpeed = 1.15f;           //跳跃动作速度
    public float GlideMaxAnimationSpeed = 1.0f;                 //  滑翔最大动作速度
    public float LandAnimationSpeed = 1.0f;                    //    动作速度
}

  /// <summary>
  /// MagnetTimeOut has no initializer, so it starts at 0 in every new instance.
  /// </summary>
  [System.Serializable] public class MagnetVar {
	//吸取金钱
    [System.NonSerialized]
	public float MagnetTimeOut;// 吸金的时长
	[System.NonSerialized]
	public float LastMagnetTime =-50;// 上次吸金的时间
	
}

/// <summary>
/// ProtectMeters has no initializer either and starts at 0 in each new instance.
/// </summary>
[System.Serializable] public class ProtectVar {
	//保护相关
    [System.NonSerialized]
    public float ProtectMeters;
    [System.NonSerialized]
    public float LastProtectMeters = -50;
}


 /// <summary>
 /// Single container that GameManager keeps as PlayerVarManager. The animation clips and speeds are
 /// serialized, while GameInit swaps out the nested objects.
 /// </summary>
 [System.Serializable] public class PlayerVar { 
	
    public AnimationClip BoyRunAnimation;
    public AnimationClip GirlRunAnimation;
    public AnimationClip JumpPoseAnimation;                    //跳跃动作
    public AnimationClip GlideAnimation;                       //飞翔动作
    public AnimationClip StandDeadAnimation;                   //站立死亡动作
    public AnimationClip RunDeadAnimation;                       //跑动死亡动作
    public AnimationClip AttackAnimation;               //攻击的动作

    /// <summary>
    /// Defaults to 10, but GameInit sets it to 13 at the start of each run.
    /// </summary>
    public float MoveSpeed = 10;         //正常行走速度
    public float HorizontalSpeed = 10;   //水平移动的最大速度                 


    //转弯的相关变量
    public TurnVar TurnVar =new TurnVar();

    public JumpGlideVar JumpGlideVar= new JumpGlideVar(); //跳跃滑翔的变量
	
    public CornerVariables CornerVariable = new CornerVariables();            //转角变量

    public AccelerVar AccelerVar = new AccelerVar();

    //8 塔桥路线
    public  SlowVar SlowVar = new SlowVar();

    //9 清李路线
    public int ScoreAddRate = 10;

    //吸金道具
    public  MagnetVar MagnetVar= new MagnetVar();

    //保护道具
    public  ProtectVar ProtectVar= new ProtectVar();

    /// <summary>
    /// NonSerialized, yet GameInit still writes -50 and 2 into these two fields on every run.
    /// </summary>
    [System.NonSerialized]
    //3   攻击动作
    public float  LastAttackTime = -50f;
    [System.NonSerialized]
    public float  AttackTimeOut=2f; //攻击的冷却时间


}
