/*
 * Plays music and sound effects through one AudioSource per kind of event, and applies volumes
 * saved in player preferences at start. Clips for jumping, landing, splats and deaths are picked
 * by CurrentPlayerID, which must be set first and must index within each array. Gold and monster
 * sounds use one fixed clip, while glide and prop sounds replay whatever clip their source already
 * holds.
 */
using UnityEngine;

public class GameAudioControler : MonoBehaviour {
    public AudioSource BackGroundMusic;
    public AudioSource GlideAudio;
    public AudioSource JumpAudio;
    public AudioSource JumpToGroundAudio;
    public AudioSource HitGoldAudio;
    public AudioSource HitPropAudio;
    public AudioSource DeadAudio;
    public AudioSource PublicAudio;
    public AudioSource AttackAudio;
    public AudioSource SplatAudio;
    public AudioSource MonsterAudio;
    public AudioClip[] BackGroundAudioClip;
    public AudioClip[] GlideAudioClip;
    public AudioClip[] JumpAudioClip;
    public AudioClip[] JumpToGroundClip;
    public AudioClip[] DeadAudioClip;
    public AudioClip[] SplatAudioClip;
    public AudioClip HitGoldAudioClip;
    public AudioClip MonsterAudioClip;
    public int CurrentPlayerID;

    // Use this for initialization
    void Start() {
        //set the volume based on user's settings
        if (PlayerPrefs.HasKey(GlobalVariables.BGAudioVolume)) {
            // Volumes are saved as float arrays through PlayerPrefsX, and only the first element
            // is read.
            BackGroundMusic.audio.volume = PlayerPrefsX.GetFloatArray(GlobalVariables.BGAudioVolume)[0];
        
        }
        if (PlayerPrefs.HasKey(GlobalVariables.EffectAudioVolume)) {
            // One effects volume is shared by every source except the background music.
            float volume = PlayerPrefsX.GetFloatArray(GlobalVariables.EffectAudioVolume)[0];

            GlideAudio.volume = volume;
            JumpAudio.volume = volume;
            JumpToGroundAudio.volume = volume;
            HitGoldAudio.volume = volume;
            HitPropAudio.volume = volume;
            DeadAudio.volume = volume;
            AttackAudio.volume = volume;
            PublicAudio.volume = volume;
            SplatAudio.volume = volume;
            MonsterAudio.volume = volume;
        }
    }

    /// <summary>
    /// glideTime is not read; Play restarts the source's assigned clip.
    /// </summary>
    public void PlayGlideSound(float glideTime){

        GlideAudio.Play();
    }

    public void PlayJumpSound(){

        // PlayOneShot lets repeated jumps layer over each other instead of cutting the previous
        // one off.
        JumpAudio.PlayOneShot(JumpAudioClip[CurrentPlayerID]);

    }
    public void PlayJumpToGroundSound() {

        JumpToGroundAudio.PlayOneShot(JumpToGroundClip[CurrentPlayerID]);
    }

    public void PlayHitGoldSound(){
        HitGoldAudio.audio.PlayOneShot(HitGoldAudioClip);
    }

    public void PlayHitPropSound(){

        // Unlike the one-shot calls, Play restarts the source's own clip, so quick repeats cut
        // each other off.
        HitPropAudio.Play();
    }
    public void PlayAttackSound() {
    }
    /// <summary>
    /// Random.Range with ints excludes the maximum, giving 0..6. Even player IDs get even indices
    /// 0..12 and odd IDs get odd indices 1..13. For example, ID 3 with a roll of 4 gives 9. Pit
    /// deaths (DeadType.DeapFall) always use index 14, so DeadAudioClip needs at least 15 clips.
    /// </summary>
    public void PlayDeathSound(DeadType type){
        // The random index is worked out even for pit deaths, where it goes unused.
        int index= 0;
        if (CurrentPlayerID % 2 == 0) {
            index= Random.Range(0, 7) * 2;
        }
        else {
            index = Random.Range(0, 7) * 2+1;
        }
        Debug.Log(type);
        if (type == DeadType.DeapFall)
            DeadAudio.PlayOneShot(DeadAudioClip[14]);
        else  
            DeadAudio.PlayOneShot(DeadAudioClip[index]);
    }
    public void PlaySplatSound() {

        SplatAudio.PlayOneShot(SplatAudioClip[CurrentPlayerID]);
    }
    public void PlayMonsterSound() {

        MonsterAudio.PlayOneShot(MonsterAudioClip);
    }
}
