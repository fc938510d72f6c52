/*
 * Eight barrier names, valued zero to seven in listed order.
 */
using UnityEngine;

public enum BarrierNames
{
    Fence,
    FireChicken,
    Furnace,
    Hammer,
    Magma,
    Pillars,
    Sickle,
    Spiked
    
}
