/*
 * Turn options valued one to four, so zero names none.
 */
using UnityEngine;

public enum AllowTurnDirection
{
    None = 1,
    Left = 2,
    Right = 3,
    Both = 4
}
