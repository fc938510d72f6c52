using UnityEngine;

public class CoinFly : MonoBehaviour
{

    [SerializeField]
    AnimationClip[] m_AniClips;

    // Use this for initialization
    void Start()
    {
        // The integer Random.Range excludes 3, so m_AniClips needs at least three clips.
        int Num = Random.Range(0, 3);
        animation.Play(m_AniClips[Num].name);
    }

    void TimeUpDestroy()
    {
        Destroy(this.gameObject);
    }

}
