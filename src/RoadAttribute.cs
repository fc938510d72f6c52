/*
 * Carries a reference to a Road so other objects can reach that road.
 */
using UnityEngine; 
 
public  class  RoadAttribute  :  MonoBehaviour 
{ 
	public  Road  RoadMain ; 
}
