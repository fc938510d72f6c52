using UnityEngine;

public enum PropType
{
    吸铁石,//Magnetism
    火箭,//Rocket
    保护罩,//Shield
    沙漏,//Sand Glass
    None
}
