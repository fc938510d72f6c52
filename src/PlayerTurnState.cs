/*
 * Turn states valued one to three, so the default zero names none.
 */
using UnityEngine;

public enum PlayerTurnState
{
    None = 1,
    Left = 2,
    Right = 3
}
