/*
 * Plays a random one of the first three clips in m_AniClips, so the array needs at least three;
 * TimeUpDestroy removes the object.
 */
using UnityEngine;

public class CoinFly : MonoBehaviour
{

    [SerializeField]
    AnimationClip[] m_AniClips;

    // Use this for initialization
    void Start()
    {
        animation.Play(m_AniClips[Random.Range(0, 3)].name);
    }

    void TimeUpDestroy()
    {
        Destroy(this.gameObject);
    }

}
