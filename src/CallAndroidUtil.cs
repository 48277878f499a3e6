using UnityEngine;

/// <summary>
/// Calls a method, by name, on the Android activity that runs the game, through Unity's Android
/// bridge.
/// </summary>
public class CallAndroidUtil
{
    public static CallAndroidUtil GetInstance { get; } = new CallAndroidUtil();

    public void CallAndroid(string method)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call(method);
    }
}
