/*
 * Two character identifiers valued one and two, so zero names none.
 */
using UnityEngine;

public enum Character
{
    Boy_01 = 1,
    Boy_02 = 2
}
