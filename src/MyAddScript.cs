/*
 * A component whose private CompleteMethod prints "Reward Given" through MonoBehaviour.print when
 * passed true and does nothing when passed false.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.Advertisements;
public class MyAddScript : MonoBehaviour
{
    void Awake()
    {
    }

    void Start()
    {
        
    }

    private void Update()
    {
        
    }

    public void ShowBanner()
    {
    }

    public void HideBanner()
    {
    }

    public void ShowInterstitial()
    {
    }

    public void ShowRewardedVideo()
    {
    }

    private void CompleteMethod(bool completed)
    {
        if (completed)
        {
            print("Reward Given");
        }
    }
}
