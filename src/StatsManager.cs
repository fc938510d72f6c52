/*
 * Fills five labels from GameManager.InitGameStats when started; the list needs at least five
 * entries, in the order best score, most coins, farthest distance, total coins and total distance.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsManager : MonoBehaviour
{

    public UILabel BestScore;
    public UILabel MostCoins;
    public UILabel FarthestDis;
    public UILabel TatolCoins;
    public UILabel TotalDis;
    // Use this for initialization
    void Start()
    {
        SetGameStats();
    }

    public void SetGameStats()
    {
        List<int> stats = Camera.mainCamera.GetComponent<GameManager>().InitGameStats();
        BestScore.text = stats[0].ToString();
        MostCoins.text = stats[1].ToString();
        FarthestDis.text = stats[2].ToString();
        TatolCoins.text = stats[3].ToString();
        TotalDis.text = stats[4].ToString();
    }
}
