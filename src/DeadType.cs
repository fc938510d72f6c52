using UnityEngine;

public enum DeadType
{
    /// <summary>
    /// Player falls Dead.
    /// </summary>
    DeapFall,
    /// <summary>
    /// Player Hit the hall.
    /// </summary>
    HitHall,
    /// <summary>
    /// Player was hited by moving barrier or things.
    /// </summary>
    BarrierHit,

    WaterFall
}
