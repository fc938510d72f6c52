/*
 * A trigger placed as a child of a road: when a living player enters it, it asks the RoadManager
 * to lay the next road in RoadDirection, optionally dropping a fork branch. It then marks the
 * parent road as loaded, so it fires only once until that flag is reset.
 */
using UnityEngine; 
 
public  class  RoadLoaerTrigger  :  MonoBehaviour  { 
	private  RoadManager  m_RoadManager ; 
	public  bool  isDeleteRoad ; 
	public  RoadDirection  RoadDirection ; 
	private  RoadSetting  m_RoadSetting ;   //当前所在道路坐标组件 
	 
	void  Start () 
	{ 
		m_RoadManager  =  GameObject . Find ( "RoadManager" ). GetComponent < RoadManager > (); 
		// The trigger's parent must carry the RoadSetting whose flag guards this trigger.
		m_RoadSetting  =  transform . parent . GetComponent < RoadSetting > (); 
	} 
	 
	void  OnTriggerEnter ( Collider  other )  { 
		if  ( m_RoadSetting . IsLoadedRoad )  return ; 
		 
		CharacterControl  player  =  other . gameObject . GetComponent < CharacterControl > (); 
		if  ( player  !=  null  &&  player . IsAlive ()) { 
			m_RoadManager . SetRoad ( RoadDirection ,  isDeleteRoad ); 
			m_RoadSetting . IsLoadedRoad  =  true ; 
		}	 
	} 
}
