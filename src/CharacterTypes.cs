/*
 * Five character types, valued zero to four in listed order.
 */
using UnityEngine;

public enum CharacterTypes
{
    Boy,
    Girl,
    Cat,
    Robot,
    Uncle
}
