// Stand-in for the ads service, which is not rebuilt: each call prints one line.
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public void ShowBottomADs()
    {
        Console.WriteLine("Ads: ShowBottomADs");
    }

    public void CloseBannerAdCs()
    {
        Console.WriteLine("Ads: CloseBannerAdCs");
    }

    public void ShowFullScreenADs(string place)
    {
        Console.WriteLine("Ads: ShowFullScreenADs " + place);
    }

    public void DestroyAllADs()
    {
        Console.WriteLine("Ads: DestroyAllADs");
    }
}
