// A plain stand-in for the ad service (not on these machines): showing an ad only logs it.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowInterstitial()
    {
        Debug.Log("AdsManager: interstitial shown");
    }
}
