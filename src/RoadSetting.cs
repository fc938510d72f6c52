/*
 * Per-road data used by RoadManager: exit direction, pool flags, light objects, length and fork
 * branch tag.
 */
using UnityEngine; 
 
public  class  RoadSetting  :  MonoBehaviour 
{ 
	public  RoadDirection  thisRoadDirection ; 
	public  bool  IsUsing ; 
	public  bool  IsLoadedRoad ; 
	public  GameObject [] Brights ; 
	public  float  RoadSize  =  88f;   //路面大小 
	//用于拼接另一个路面时使用的转向标示 
	public  RoadDirection  TagDirection  =  RoadDirection . None; 
}
