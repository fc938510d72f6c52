using UnityEngine;

public enum RoadDirection
{
    /// <summary>
    /// Forward.
    /// </summary>
    Forward,
    /// <summary>
    /// Left Turn.
    /// </summary>
    Left,
    /// <summary>
    /// Right Turn.
    /// </summary>
    Right,
    /// <summary>
    /// Left and Right Turn.
    /// </summary>
    LeftAndRight,
    None
}
