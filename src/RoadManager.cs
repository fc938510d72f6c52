/*
 * Lays out an endless track from pooled road segments. Start indexes the prefabs by name, reads
 * the road-name sequence from an XML resource, and InitRoads parks all pooled roads before placing
 * the start road and attaching the first road after it. SetRoad, called by road triggers, attaches
 * the next road or roads to the last placed one according to that road's exit direction. At a
 * LeftAndRight fork, both branches are placed, and a later call with deleteRoad parks the branch
 * not taken. Roads are parked at y 2000 with IsUsing false and reused by name before a new clone
 * is made.
 */
using UnityEngine; 
using System; 
using System.Collections.Generic; 
#region  工具类 
 
public  class  RoadManager  :  MonoBehaviour  { 
	/// <summary>
	/// Keyed by game object name in Start; Dictionary.Add throws if two prefabs share a name.
	/// </summary>
	public  RoadSetting [] Roads ; 
	public  Dictionary < string , RoadSetting >  RoadsDic ; 
	[ HideInInspector ]
	public  List < RoadSetting >  RoadsInstancedList  =  new  List < RoadSetting > (); 
	/// <summary>
	/// The two branches of the current fork: Left at index 0 and Right at index 1, in the order
	/// SetRoad adds them.
	/// </summary>
	List < RoadSetting >  LeftAndRightRoadList  =  new  List < RoadSetting > (); 
	/// <summary>
	/// Roads currently laid out, oldest first; the last one is where the next road attaches.
	/// </summary>
	List < GameObject >  RoadObjectList ; 
	//道路实例列表 
	List < string >  RoadInstanceList ; 
	//道路实例列表备份 
	List < string >  RoadInstanceListSave ; 
	 
	[ SerializeField ]
	FlickerManager  m_FlickerManager ; 
	 
	// Use this for initialization 
	void  Start () 
	{ 
		RoadsDic  =  new  Dictionary < string , RoadSetting > (); 
		foreach  ( RoadSetting  road  in  Roads )   { 
			RoadsDic.Add ( road . name ,  road ); 
		} 
		// The saved sequence refills RoadInstanceList whenever it runs out.
		RoadInstanceListSave  =  GetRoadData ( "RoadSettings" ); 
		InitRoads (); 
	} 
 
	/// <summary> 
	/// 根据基本路面生成其他场景 
	/// </summary> 
	public  void  InitRoads () 
	{ 
		RoadInstanceList  =  new  List < string > (); 
		RoadInstanceList.AddRange ( RoadInstanceList ); 
		LeftAndRightRoadList  =  new  List < RoadSetting > (); 
		int  count  =  RoadsInstancedList.Count; 
		for  ( int  i  =  0 ;  i  <  count;  i ++)   { 
			// Parks each pooled road out of view and resets its spawned objects and flags so it
			// can be reused.
			RoadsInstancedList [ i ] . transform . position  =  new  Vector3 ( 0 ,  2000 ,  0 ); 
			RoadsInstancedList [ i ] . transform . GetComponent < Road > () . DestroyObjects (); 
			RoadsInstancedList [ i ] . TagDirection  =  RoadDirection . None; 
			RoadsInstancedList [ i ] . IsUsing  =  false; 
			RoadsInstancedList [ i ] . IsLoadedRoad  =  false; 
		} 
		RoadObjectList  =  new  List < GameObject > (); 
 
		//复制初始道路 
		GameObject  temp  =  GameObject . Find ( "TempleBridge_Start_66" ); 
		temp . transform . position  =  Vector3 . zero; 
		RoadsInstancedList.Add ( temp . GetComponent < RoadSetting > ()); 
		temp . GetComponent < RoadSetting > () . IsLoadedRoad  =  false; 
		if  ( ! RoadObjectList . Contains ( temp ))  RoadObjectList.Add ( temp ); 
		 
		//在初始道路下生成其他对象 
		SetRoad ( RoadDirection . Forward ,  false ); 
	} 
	 
	public  void  SetRoad ( RoadDirection  direction ,  bool  deleteRoad ) 
	{	 
		//删除左右道路 
		if  ( deleteRoad )   { 
			// With fewer than two branches recorded, the deletion is only logged and skipped.
			if  ( LeftAndRightRoadList . Count  <  2 )   { 
				Debug . Log ( LeftAndRightRoadList . Count ); 
				Debug . LogError ( "road is null" ); 
			}  else   { 
				RoadSetting  tempRoad  =  null; 
				// Taking the left branch parks the right one (index 1), and vice versa.
				switch  ( direction )   { 
					case  RoadDirection . Left : 
						tempRoad  =  LeftAndRightRoadList [ 1 ]; 
						break; 
					case  RoadDirection . Right : 
						tempRoad  =  LeftAndRightRoadList [ 0 ]; 
						break; 
				} 
				tempRoad . transform . position  =  new  Vector3 ( 0 ,  2000 ,  0 ); 
				tempRoad . GetComponent < RoadSetting > () . IsUsing  =  false; 
				tempRoad . GetComponent < RoadSetting > () . IsLoadedRoad  =  false; 
				RoadObjectList . Remove ( tempRoad . gameObject ); 
				LeftAndRightRoadList [ 0 ] . TagDirection  =  RoadDirection . None; 
				LeftAndRightRoadList [ 1 ] . TagDirection  =  RoadDirection . None; 
				LeftAndRightRoadList  =  new  List < RoadSetting > (); 
			} 
		} 
 
		//获取当前的面板（含墙体路面天空装饰路边） 
		int  objectCount  =  RoadObjectList . Count; 
		// After a branch is deleted, the taken branch is the last entry, so the deletion must run
		// before this lookup.
		Transform  parent  =  RoadObjectList [ objectCount  -  1 ] . transform; 
		RoadDirection  tagDirection  =  parent . GetComponent < RoadSetting > () . thisRoadDirection; 
		
		//获取下个道路的方向：直行、左转、右转、双转 
		switch  ( tagDirection )   { 
			case  RoadDirection . Forward : 
				SetNextRoad ( parent ,  RoadDirection . Forward ,  false ,  false ); 
				break; 
			case  RoadDirection . Left : 
				SetNextRoad ( parent ,  RoadDirection . Left ,  false ,  false ); 
				break; 
			case  RoadDirection . Right : 
				SetNextRoad ( parent ,  RoadDirection . Right ,  false ,  false ); 
				break; 
			case  RoadDirection . LeftAndRight : 
				// Only the left branch passes leftandright true, so the oldest road is trimmed
				// once per fork, on the right branch's call.
				SetNextRoad ( parent ,  RoadDirection . Left ,  true ,  true ); 
				SetNextRoad ( parent ,  RoadDirection . Right ,  false ,  true ); 
				break; 
		} 
	} 
 
	void  SetNextRoad ( Transform  parent ,  RoadDirection  direction ,  bool  leftandright ,  bool  add ) 
	{ 
		//随机取出一个路面实例 
		if  ( RoadInstanceList . Count  <=  0 )   { 
			RoadInstanceList  =  new  List < string > (); 
			RoadInstanceList . AddRange ( RoadInstanceListSave ); 
		} 
		string  name  =  RoadInstanceList [ 0 ]; 
		GameObject  nextRoad  =  null; 
		// Reuses the first parked clone with the wanted name; a new clone is made only when none
		// is free.
		RoadSetting  road  =  RoadsInstancedList . Find ( delegate ( RoadSetting  item )  {  return  item . name . Equals ( name )  &&  ! item . IsUsing ;   }); 
		if  ( road )   { 
			Debug . Log ( "预加载" ); 
			nextRoad  =  road . gameObject; 
			road . IsLoadedRoad  =  false; 
			nextRoad . GetComponent < Road > () . CreateObjects (); 
		}	 
		else   { 
			Debug . Log ( "新加载" + name ); 
			road  =  CreateRoad ( name ); 
			nextRoad  =  road . gameObject; 
			RoadsInstancedList.Add ( road ); 
			
			// Only new clones register their first light object with the flicker manager.
			if  ( road . Brights . Length  >  0 )   { 
				m_FlickerManager . AddFlicker ( road . Brights [ 0 ]); 
				m_FlickerManager . UpdateFlickerStatus (); 
			} 
		} 
		nextRoad . GetComponent < RoadSetting > () . IsUsing  =  true; 
		RoadInstanceList.RemoveAt ( 0 ); 
		// The road is positioned in the parent's local space and then unparented, so it keeps a
		// world placement offset and rotated from the parent.
		nextRoad . transform . parent  =  parent; 
		Quaternion  quaternion  =  new  Quaternion (); 
		Vector3  dir  =  Vector3 . zero; 
		
		RoadSetting  parentRoadSetting  =  parent . GetComponent < RoadSetting > (); 
		float  roadSize  =  nextRoad . GetComponent < RoadSetting > () . RoadSize; 
		// Road centers are half of each length apart: 88 and 120 give (88 + 120) / 2 = 104.
		float  distance  =  ( parentRoadSetting . RoadSize  +  roadSize )  /  2; 
		switch  ( direction )   { 
			case  RoadDirection . Forward : 
				dir  =  new  Vector3 ( 0 ,  0 ,  distance ); 
				quaternion . eulerAngles  =  Vector3 . zero; 
				break; 
			case  RoadDirection . Left : 
				dir  =  new  Vector3 ( - distance ,  0 ,  0 ); 
				quaternion . eulerAngles  =  new  Vector3 ( 0 ,  270 ,  0 ); 
				break; 
			case  RoadDirection . Right : 
				dir  =  new  Vector3 ( distance ,  0 ,  0 ); 
				quaternion . eulerAngles  =  new  Vector3 ( 0 ,  90 ,  0 ); 
				break; 
		} 
		if  ( add )   { 
			RoadSetting  temp  =  nextRoad . GetComponent < RoadSetting > (); 
			temp . TagDirection  =  direction; 
			LeftAndRightRoadList.Add ( temp ); 
		} 
		nextRoad . transform . localPosition  =  dir; 
		nextRoad . transform . localRotation  =  quaternion; 
		nextRoad . transform . parent  =  null; 
		RoadObjectList.Add ( nextRoad ); 
		
		// Once more than three roads are laid out, the oldest is parked and emptied.
		if  ( RoadObjectList.Count  >  3  &&  ! leftandright )   { 
			RoadObjectList [ 0 ] . transform . position  =  new  Vector3 ( 0 ,  2000 ,  0 ); 
			RoadObjectList [ 0 ] . GetComponent < Road > () . DestroyObjects (); 
			RoadObjectList [ 0 ] . GetComponent < RoadSetting > () . IsUsing  =  false; 
			road . GetComponent < RoadSetting > () . IsLoadedRoad  =  false; 
			RoadObjectList.RemoveAt ( 0 ); 
		} 
	} 
 
	/// <summary> 
	/// 根据路面类型预先加载场景 
	/// </summary> 
	void  PreInstanceRoads ()  
	{ 
		List < string >  thisRoadTypeList  =  new  List < string > (){ 
			"Land_TurnLeft_88" , 
			"Land_TurnRight_88" 
		}; 
		for  ( int  i  =  0 ;  i  <  3 ;  i ++ )   { 
			RoadsInstancedList.Add ( CreateRoad ( thisRoadTypeList [ 0 ])); 
			RoadsInstancedList.Add ( CreateRoad ( thisRoadTypeList [ 1 ])); 
		} 
 
		thisRoadTypeList  =  new  List < string > (){ 
			"Land_Street_88" , 
			"Land_Tunnel_88" , 
			"Land_Bridge_88" 
		}; 
		for  ( int  i  =  0 ;  i  <  2 ;  i ++ )   { 
			RoadsInstancedList.Add ( CreateRoad ( thisRoadTypeList [ 0 ])); 
			RoadsInstancedList.Add ( CreateRoad ( thisRoadTypeList [ 1 ])); 
			RoadsInstancedList.Add ( CreateRoad ( thisRoadTypeList [ 2 ])); 
		} 
 
		thisRoadTypeList  =  new  List < string > (){ 
			"Land_Forest_120" , 
			"Land_Corner_88" 
		}; 
		RoadsInstancedList.Add ( CreateRoad ( thisRoadTypeList [ 0 ])); 
		RoadsInstancedList.Add ( CreateRoad ( thisRoadTypeList [ 1 ])); 
	} 
	 
	//根据名称生成对象克隆 
	RoadSetting  CreateRoad ( string  name )  { 
		// Throws when the name has no prefab in RoadsDic. Renaming strips Unity's clone suffix so
		// the name match in SetNextRoad can find the clone again.
		GameObject  obj  =  Instantiate ( RoadsDic [ name ].gameObject )  as  GameObject; 
		obj . name  =  name; 
		obj . transform . position  =  new  Vector3 ( 0 ,  2000 ,  0 ); 
		return  obj . GetComponent < RoadSetting > (); 
	} 
 
	/// <summary> 
	/// 获取道路数据XML 
	/// </summary> 
	/// <param name="xml">xml路径包括文件名</param> 
	List < string >  GetRoadData ( string  xml ) 
	{ 
		List < string >  RoadNames  =  new  List < string > (); 
		TextAsset  asset  =  ( TextAsset )Resources . Load ( "XML/" + xml ,  typeof ( TextAsset )); 
			System.Xml.XmlDocument  xmlDoc = new System.Xml.XmlDocument(); 
			// With no resolver, the parser does not fetch external resources referenced by the
			// XML.
			xmlDoc.XmlResolver = null; 
			xmlDoc.LoadXml(asset.text); 
			// Each child element of the root contributes its name attribute, in document order.
			foreach (System.Xml.XmlElement  node in xmlDoc.DocumentElement) 
			{ 
				RoadNames.Add ( node . Attributes [ "name" ] . Value ); 
			} 
		return  RoadNames; 
	} 
} 
#endregion
