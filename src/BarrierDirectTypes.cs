/*
 * Five barrier direction kinds, valued zero to four in listed order.
 */
using UnityEngine;

public enum BarrierDirectTypes
{
    Jump,
    Glide,
    Wave,
    TurnLeft,
    TurnRight
}
