/*
 * Fills one road segment with randomly placed barriers, coin groups and at most one power-up, and
 * clears them again. CreateObjects works over the AllPoints spawn points: it shuffles the eight
 * barrier types and lets each claim a share of the points not yet taken, then scatters coins, then
 * tries the power-up types in shuffled order. Every spawned object is parented to its point and
 * recorded in m_DestroyList. The per-point lists record what each point holds, so later steps can
 * avoid those points or adapt to them. DestroyObjects empties those lists and must run before the
 * road is filled again.
 */
using System.Collections.Generic; 
using UnityEngine; 

public  class  Road  :  MonoBehaviour 
{ 
	//外部变量	 
	 [ HideInInspector ]
	public  bool  IsEnter ; 
	public  Transform [] StartRoadPoints ; 
	public  Transform RelivePointTransform ; 
	public  Transform [] TurnRoadPoints ; 
	public  Transform [] CornerRoadPoints ; 
	public  AllowTurnDirection CanTurnDirection  =  AllowTurnDirection.None ; 
	 
	//障碍物生成概率 
	public  int MinCoinPb  =  50 ; 
	public  int MaxCoinPb  =  100 ; 
	 
	/// <summary>
	/// Range, in percent of AllPoints.Length, for the barrier count computed in CreateObjects.
	/// </summary>
	public  int MinBarrierPb  =  40 ; 
	public  int MaxBarrierPb  =  100 ; 
	/// <summary>
	/// Each per-type value is the percent of AllPoints.Length that the type tries to claim: with 10
	/// points, 50 asks for 5 points, fewer if not enough are free.
	/// </summary>
	public  int FencePb  =  50 ; 
	public  int FireChickenPb  =  50 ; 
	public  int FurnacePb  =  50 ; 
	public  int HammerPb  =  50 ; 
	public  int MagmaPb  =  50 ; 
	public  int PillarsPb  =  50 ; 
	public  int SicklePb  =  50 ; 
	public  int SpikedPb  =  50 ; 
	List < GameObject >  m_FenceList  =  new  List < GameObject > (); 
	List < GameObject >  m_FireChickenList  =  new  List < GameObject > (); 
	List < GameObject >  m_FurnaceList  =  new  List < GameObject > (); 
	List < GameObject >  m_HammerList  =  new  List < GameObject > (); 
	List < GameObject >  m_MagmaList  =  new  List < GameObject > (); 
	List < GameObject >  m_PillarsList  =  new  List < GameObject > (); 
	List < GameObject >  m_SickleList  =  new  List < GameObject > (); 
	List < GameObject >  m_SpikedList  =  new  List < GameObject > (); 
	 
	//道具生成概率 
	public  int MagnetProbability  =  20 ; 
	 
	public  int RockectProbability  =  20 ; 
	 
	public  int ProtectProbability  =  20 ; 
	 
	public  int TimeFunnelProbability  =  20 ; 
	 
	/// <summary>
	/// Points that already carry a coin group; each point gets at most one.
	/// </summary>
	List < GameObject >  m_GoldPointList  =  new  List < GameObject > ();   
	/// <summary>
	/// Points that already carry a prop.
	/// </summary>
	List < GameObject >  m_PropPointList  =  new  List < GameObject > ();   
	List < GameObject >  m_StandBarrierPointList  =  new  List < GameObject > ();   //可站立障碍物点  
	List < GameObject >  m_HallBarrierPointList  =  new  List < GameObject > ();   //可通过障碍物点  	 
	List < GameObject >  m_LeftBarrierPointList  =  new  List < GameObject > ();   //左侧障碍物点 	 
	List < GameObject >  m_RightBarrierPointList  =  new  List < GameObject > ();   //右侧障碍物点 
	 
	/// <summary>
	/// Every spawn point on this road; the lists above hold subsets of these.
	/// </summary>
	public  GameObject [] AllPoints ; 
	
	/// <summary>
	/// Everything spawned on this road, so that DestroyObjects can remove it.
	/// </summary>
	List < GameObject >  m_DestroyList  =  new  List < GameObject > ();   //用于保存生成后的对象，用于删除创建对象 	
	 
	/// <summary>
	/// The values match the cases of the barrier switch in CreateObjects, and the prop list matches
	/// the prop switch.
	/// </summary>
	private  List < int >  m_BarrierIndex  =  new  List < int > () { 0 , 1 , 2 , 3 , 4 , 5 , 6 , 7 };  //用于保存障碍类型数组，用于随机生成 
	private  List < int >  m_PropIndex  =  new  List < int > () { 0 , 1 , 2 , 3 };   //用于保存道具类型数组，用于随机生成 
	private  int m_BarrierCount ; 
	/// <summary>
	/// Set when a prop is created; the prop loop stops on it, and DestroyObjects clears it.
	/// </summary>
	private  bool m_HasProp ; 
	 
	void  Start () 
	{ 
		// The revive point is hidden as soon as the road starts.
		RelivePointTransform . gameObject . active  =  false ; 
	} 
 
	//在道路上创建对象 
	public  void  CreateObjects () 
	{ 
		// A road without spawn points gets no barriers, coins or props.
		if  ( AllPoints . Length  >  0 )   { 
			// The percent times the point count uses integer division, so the count is truncated:
			// a draw of 40..99 with 10 points gives 4..9.
			m_BarrierCount  =  Mathf . RoundToInt ( Random . Range ( MinBarrierPb , MaxBarrierPb )  *  AllPoints . Length  /  100 ); 
			 
			if  ( m_BarrierCount  >  0 )   { 
				List < int >  randTypes  =  GetRandList ( m_BarrierIndex ); 
				foreach  ( int  i  in  randTypes )   { 
					List < GameObject >  barriers  =  new  List < GameObject > (); 
					// The occupied set is rebuilt on each pass, so it includes the points claimed
					// by the previous barrier type.
					barriers . AddRange ( m_StandBarrierPointList );  barriers . AddRange ( m_LeftBarrierPointList ); 
					barriers . AddRange ( m_RightBarrierPointList );  barriers . AddRange ( m_HallBarrierPointList ); 
					// Stops placing barriers once every point is occupied.
					if  ( barriers . Count  >=  AllPoints . Length )   break ; 
					 
					switch  ( randTypes [ i ])   { 
						case  0 : 
							CreateBarrier ( GameManager . Instance . AllBarrier . Pre_Fence ,  FencePb ,  barriers ,  BarrierNames . Fence ); 
							break ; 
						case  1 : 
							CreateBarrier ( GameManager . Instance . AllBarrier . Pre_FireChicken ,  FireChickenPb ,  barriers ,  BarrierNames . FireChicken ); 
							break ; 
						case  2 : 
							CreateBarrier ( GameManager . Instance . AllBarrier . Pre_Furnace ,  FurnacePb ,  barriers ,  BarrierNames . Furnace ); 
							break ; 
						case  3 : 
							CreateBarrier ( GameManager . Instance . AllBarrier . Pre_Hammer ,  HammerPb ,  barriers ,  BarrierNames . Hammer ); 
							break ; 
						case  4 : 
							CreateBarrier ( GameManager . Instance . AllBarrier . Pre_Magma ,  MagmaPb ,  barriers ,  BarrierNames . Magma ); 
							break ; 
						case  5 : 
							CreateBarrier ( GameManager . Instance . AllBarrier . Pre_Pillars ,  PillarsPb ,  barriers ,  BarrierNames . Pillars ); 
							break ; 
						case  6 : 
							CreateBarrier ( GameManager . Instance . AllBarrier . Pre_Sickle ,  SicklePb ,  barriers ,  BarrierNames . Sickle ); 
							break ; 
						default : 
							CreateBarrier ( GameManager . Instance . AllBarrier . Pre_Spiked ,  SpikedPb ,  barriers ,  BarrierNames . Spiked ); 
							break ; 
					} 
				} 
			} 
			 
			//创建金币 
			CreateCoins (); 
			 
			//创建道具 
			List < int >  propArrayList  =  GetRandList ( m_PropIndex ); 
			foreach  ( int  i  in  propArrayList )   { 
				// Only one prop may spawn per fill; after the first success the remaining types
				// are skipped.
				if  ( m_HasProp )   break ;   //限制该类型只出现一个 
				switch  ( propArrayList [ i ] )   { 
					case  0 : 
					{ 
						// A prop type is offered only while GetPropTime for that type is above
						// zero.
						if  ( GameManager . Instance . GetPropTime ( PropType . 吸铁石 ) > 0 ) 
							CreateProp ( GameManager . Instance . AllBarrier . Pre_Magnet ,  MagnetProbability ); 
					}  
						break; 
					case  1 : 
					{	 
						if  ( GameManager . Instance . GetPropTime ( PropType . 保护罩 ) > 0 ) 
							CreateProp ( GameManager . Instance . AllBarrier . Pre_Protection ,  ProtectProbability ); 
					}  
						break; 
					case  2 : 
					{	 
						if  ( GameManager . Instance . GetPropTime ( PropType . 火箭 ) > 0 ) 
							CreateProp ( GameManager . Instance . AllBarrier . Pre_Jiasu ,  RockectProbability ); 
					}  
						break; 
					default : 
					{	 
						if  ( GameManager . Instance . GetPropTime ( PropType . 沙漏 ) > 0 ) 
							CreateProp ( GameManager . Instance . AllBarrier . Pre_TimeFunnel ,  TimeFunnelProbability ); 
					}  
						break; 
				} 
			} 
		} 
	} 
 
	/// <summary> 
	/// 创建障碍 
	/// </summary> 
	/// <param name="barrierItem">创建障碍对象</param> 
	/// <param name="barrierPb">创建概率</param> 
	/// <param name="listBarrierPointList">障碍点</param> 
	/// <param name="barrierName">障碍名称</param> 
	void  CreateBarrier ( GameObject barrierItem ,  int barrierPb ,  List < GameObject >  listBarrierPointList ,  BarrierNames barrierName ) 
	{ 
		// For example, a barrierPb of 50 with 12 points gives 600 / 100 = 6 points to fill.
		int  createCount  =  Mathf . RoundToInt ( barrierPb  *  AllPoints . Length  /  100 ); 
		List < GameObject >  barrierList  =  new  List < GameObject > (); 
		
		//根据障碍点列表创建可用点列表 
		List < GameObject >  availablePoints  =  GetAvailablePoints ( AllPoints ,  listBarrierPointList ); 
		List < GameObject >  availableObjectList  =  GetObjectList ( createCount ,  availablePoints ); 
 
		for  ( int  i  =  0 ;  i  <  availableObjectList . Count ;  i ++ )   { 
			GameObject  barrier  =  Instantiate ( barrierItem )  as  GameObject; 
			Vector3  pos  =  Vector3 . zero; 
			Quaternion  quat  =  Quaternion . Euler ( Vector3 . zero ); 
			 
			// BarrierType on the spawned prefab decides which list records the point and how the
			// barrier is placed.
			Barrier  tempBarrier  =  barrier . GetComponent < Barrier > (); 
			//0：可站立障碍物放在AllPoints中 
			if  ( tempBarrier . BarrierType  ==  0 ) 
				m_StandBarrierPointList . Add ( availableObjectList [ i ] ); 
			//1：可通过障碍物放在AllPoints中 
			else   if  ( tempBarrier . BarrierType  ==  1 ) 
				m_HallBarrierPointList . Add ( availableObjectList [ i ] ); 
			//2：左右障碍物只放到LeftPoints、RightPoints中 
			else   {		 
				//stand障碍物不放到LeftPoints和RightPoints中（如fence） 
				if  ( UnityEngine . Random . Range ( 0 , 2 )  ==  0 )   { 
					pos  =  new  Vector3 ( -0.85f , 0f , 0f ); 
					m_LeftBarrierPointList . Add ( availableObjectList [ i ] ); 
				}  else   { 
					pos  =  new  Vector3 ( 0.85f , 0f , 0f ); 
					if  ( barrierName  !=  BarrierNames . Spiked )   { 
						quat  =  Quaternion . Euler ( 0f , 180f , 0f ); 
					}	 
					m_RightBarrierPointList . Add ( availableObjectList [ i ] ); 
				} 
			} 
			// Parenting first makes the position and rotation below relative to the spawn point.
			barrier . transform . parent  =  availableObjectList [ i ] . transform; 
			barrier . transform . localPosition  =  pos; 
			barrier . transform . localRotation  =  quat; 
			// Recorded so DestroyObjects can remove it when the road is recycled.
			m_DestroyList . Add ( barrier ); 
		} 
	} 
	 
	/// <summary> 
	/// 创建道具 
	/// </summary> 
	/// <param name="propItem">创建道具对象</param> 
	/// <param name="propProbability">创建概率</param> 
	void  CreateProp ( GameObject propItem ,  int propProbability ) 
	{ 
		int  createItem  =  UnityEngine . Random . Range ( 0 , 100 ); 
		// The draw is 0..99, so a probability of 0 still passes when the draw is 0.
		if  ( createItem  <=  propProbability )   { 
			List < GameObject >  props  =  new  List < GameObject > (); 
			props.AddRange ( m_PropPointList ); 
			// Props avoid points that already hold a prop or a pass-through barrier, but may share
			// points with standable or side barriers.
			props.AddRange ( m_HallBarrierPointList ); 
			List < GameObject >  availablePropPointList  =  GetAvailablePoints ( AllPoints ,  props ); 
			// Returns without a prop when no point is free, leaving m_HasProp false so the next
			// type can try.
			if  ( availablePropPointList . Count  <=  0 )   return ; 
			int  randIndex  =  UnityEngine . Random . Range ( 0 , availablePropPointList . Count ); 
			 
			GameObject  prop  =  Instantiate ( propItem )  as  GameObject; 
			prop . transform . parent  =  availablePropPointList [ randIndex ] . transform; 
			// The prop is lowered 0.25 below its spawn point.
			prop . transform . localPosition  =  new  Vector3 ( 0f , -0.25f , 0f ); 
			prop . transform . localRotation  =  Quaternion . Euler ( Vector3 . zero ); 
			m_DestroyList . Add ( prop ); 
			 
			m_HasProp  =  true ; 
			// Recorded so another prop in the same fill would not reuse the point.
			if  ( ! m_PropPointList . Contains ( availablePropPointList [ randIndex ]))  m_PropPointList . Add ( availablePropPointList [ randIndex ]); 
		} 
	} 
	 
	void  CreateCoins () 
	{ 
		// For example, a draw of 50..99 with 10 points gives 5..9 coin groups.
		int  createCount  =  UnityEngine . Random . Range ( MinCoinPb , MaxCoinPb )  *  AllPoints . Length  /  100 ; 
		for  ( int  i  =  0 ;  i  <  createCount ;  i ++ )  { 
			// Recomputed each pass, so a point that just got coins is excluded and the loop ends
			// early when every point has coins.
			List < GameObject >  availablePointList  =  GetAvailablePoints ( AllPoints ,  m_GoldPointList ); 
			if  ( availablePointList . Count  <=  0 )   return ; 
			 
			int  randPointIndex  =  UnityEngine . Random . Range ( 0 , availablePointList . Count ); 
			int  randLocation  =  UnityEngine . Random . Range ( 0 , 2 ); //0:street，1:jump 
			int  randPath  =  UnityEngine . Random . Range ( 0 , 3 );   //0:right，1:center，2:left 
			// A barrier on one side forces the coins to the opposite lane: a left barrier (x
			// -0.85) sets path 2, shifting the coins to x +0.8, and a right barrier sets path 0,
			// shifting them to x -0.8.
			if  ( m_LeftBarrierPointList . Contains ( availablePointList [ randPointIndex ]))  randPath  =  2 ; 
			else   if  ( m_RightBarrierPointList . Contains ( availablePointList [ randPointIndex ]))  randPath  =  0 ;			 
			// Standable barriers get jump coins over them, and pass-through barriers get
			// ground-level coins.
			if  ( m_StandBarrierPointList . Contains ( availablePointList [ randPointIndex ]))  randLocation  =  1 ; 
			else   if  ( m_HallBarrierPointList . Contains ( availablePointList [ randPointIndex ]))  randLocation  =  0 ; 
			 
			GameObject  coin  =  null; 
			if  ( randLocation  ==  0 )   { 
				// On the center path the street coins are curved half the time.
				if  ( randPath  ==  1  &&  UnityEngine . Random . Range ( 0 , 2 )  ==  0 ) 
					coin  =  GameManager . Instance . AllBarrier . Pre_CurveCoins; 
				else 
					coin  =  GameManager . Instance . AllBarrier . Pre_StraightCoins; 
			}  else   { 
				coin  =  GameManager . Instance . AllBarrier . Pre_JumpCoins; 
			} 
			GameObject  copyCoin  =  Instantiate ( coin )  as  GameObject; 
			copyCoin.SetActiveRecursively ( true ); 
			copyCoin . transform . parent  =  availablePointList [ randPointIndex ] . transform; 
			copyCoin . transform . localPosition  =  Vector3 . zero; 
			copyCoin . transform . localRotation  =  Quaternion . Euler ( Vector3 . zero ); 
			// Only paths 0 and 2 move the coins sideways; path 1 keeps them at the point's center.
			if  ( randPath  ==  0 )  copyCoin . transform . localPosition  =  new  Vector3 ( copyCoin . transform . localPosition . x  -  0.8f , copyCoin . transform . localPosition . y , copyCoin . transform . localPosition . z ); 
			else   if  ( randPath  ==  2 )  copyCoin . transform . localPosition  =  new  Vector3 ( copyCoin . transform . localPosition . x  +  0.8f , copyCoin . transform . localPosition . y , copyCoin . transform . localPosition . z ); 
			m_DestroyList . Add ( copyCoin ); 
			// Marks the point so later passes skip it.
			if  ( ! m_GoldPointList . Contains ( availablePointList [ randPointIndex ]))  m_GoldPointList . Add ( availablePointList [ randPointIndex ]); 
		} 
	} 
	 
	/// <summary> 
	/// 获取要创建对象的点列表 
	/// </summary> 
	/// <param name="createCount">创建数量</param> 
	/// <param name="allPointList">所有可用点</param> 
	List < GameObject >  GetObjectList ( int  createCount ,  List < GameObject >  allPointList ) 
	{ 
		List < GameObject >  objectPoints  =  new  List < GameObject > (); 
		// Works on a copy so the caller's list is left untouched.
		List < GameObject >  availablePoints  =  new  List < GameObject > ( allPointList ); 
		int  availablePointCount  =  availablePoints . Count; 
		int  randIndex  =  0; 
		// Picks without repeats; the count is capped by the number of available points, so an
		// empty list yields an empty result.
		for  ( int  i  =  0 ;  i  <  createCount  &&  i  <  availablePointCount ;  i ++ )   { 
			randIndex  =  Random . Range ( 0 ,  availablePoints . Count); 
			objectPoints.Add ( availablePoints [ randIndex ] ); 
			availablePoints.Remove ( availablePoints [ randIndex ] ); 
		} 
		return  objectPoints; 
	} 
	 
	/// <summary> 
	/// 随机变量 
	/// </summary> 
	/// <param name="randList">随机列表</param> 
	/// <returns></returns> 
	List < int >  GetRandList ( List < int >  randList ) 
	{ 
		List < int >  tmpList  =  new  List < int > (); 
		List < int >  blindTmpList  =  new  List < int > ( randList ); 
		int  blindTmpListCount  =  blindTmpList . Count; 
		// Runs once per element: each pass moves a random remaining value into the result,
		// producing a shuffled copy of the input.
		for  ( int  i  =  blindTmpListCount ;  i  >  0 ;  i --)   { 
			int  randIndex  =  Random . Range ( 0 ,  blindTmpList.Count ); 
			int  tmp  =  blindTmpList [ randIndex ]; 
			tmpList.Add ( tmp ); 
			// Remove drops the first equal value, so duplicate values in the input still appear as
			// many times in the output.
			blindTmpList.Remove ( tmp ); 
		} 
		return  tmpList; 
	} 
 
	/// <summary> 
	/// 删除对象 
	/// </summary> 
	public  void  DestroyObjects () 
	{ 
		for  ( int  i  =  0 ;  i  <  m_DestroyList . Count ;  i ++ )   { 
			// Unity's null check skips objects that were already destroyed elsewhere.
			if  ( m_DestroyList [ i ])   { 
				Destroy ( m_DestroyList [ i ]); 
			} 
		} 
		m_DestroyList . Clear (); 
		 
		// Clearing the occupancy lists lets the next CreateObjects treat every point as free.
		m_StandBarrierPointList . Clear (); 
		m_HallBarrierPointList . Clear (); 
		m_LeftBarrierPointList . Clear (); 
		m_RightBarrierPointList . Clear (); 
		m_GoldPointList . Clear (); 
		m_PropPointList . Clear (); 
		m_HasProp  =  false; 
	} 
	 
	/// <summary> 
	/// 获取存储的数值 
	/// </summary> 
	/// <param name="barrierNames">对象名称</param> 
	int  GetPlayerPrefsValue ( string  barrierNames ) 
	{ 
		// Returns the first element of the int array stored under the key, or 0 when the key is
		// absent.
		if  ( PlayerPrefs . HasKey ( barrierNames )) 
			return  PlayerPrefsX . GetIntArray ( barrierNames ) [ 0 ]; 
		else  return  0 ; 
	} 
	 
	/// <summary> 
	/// 获取可创建对象的点列表 
	/// </summary> 
	/// <param name="allPoints">总点列表</param> 
	/// <param name="blockedPoints">屏蔽点列表</param> 
	List < GameObject >  GetAvailablePoints ( GameObject []  allPoints ,  List < GameObject >  blockedPoints ) 
	{ 
		// Starts from every point and removes each blocked one; blocked points that are not in the
		// list leave it unchanged.
		List < GameObject >  availablePoints  =  new  List < GameObject > ( allPoints ); 
		for  ( int  i = 0;  i  <  blockedPoints.Count;  i ++ )   { 
			GameObject  temp  =  availablePoints . Find ( delegate ( GameObject item )  {  return  item . Equals ( blockedPoints [ i ]);  }); 
			availablePoints . Remove ( temp ); 
		} 
		return  availablePoints; 
	} 
	 
}
