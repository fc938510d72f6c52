/*
 * Static values shared across scripts: PlayerPrefs key names for audio, sensitivity, the selected
 * character and GameManager's five stats, plus IsShowPlayerSelect, which ShowPlayerSelect sets and
 * IEGameStart clears.
 */
using UnityEngine;
//全局静态变量
public class GlobalVariables
{
    public static bool IsShowPlayerSelect = false;

    public static string BGAudioVolume = "BGAudioVolume";
    public static string EffectAudioVolume = "EffectAudioVolume";
    public static string Sensitivity = "Sensitivity";
    public static string PlayerSelectedID = "PlayerSelectedID";
    public static float SensitivityValue = 1f;
    public static string PlayerBestScore = "PlayerBestScore";
    public static string PlayerMostCoins = "PlayerMostCoins";
    public static string PlayerFarthestDistance = "PlayerFarthestDistance";
    public static string PlayerTotalCoins = "PlayerTotalCoins";
    public static string PlayerTotalDistance = "PlayerTotalDistance";
}
