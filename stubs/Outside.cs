// Stand-ins for outside packages the scripts call: the tank gun (RTC_TankGunController), the FPS player kit
// (InputControl, FPSPlayer, PlayAudioAtPos) and the ad and analytics service (AdsManager). Own code written
// from the scripts' calls; the ad service shows no ads, it completes a rewarded video at once (or reports
// it skipped) and prints each other call.
using System;
using UnityEngine;

public class RTC_TankGunController : MonoBehaviour
{
    public GameObject projectile;
    public Transform barrel;

    public void Fire() => Instantiate(projectile, barrel.position, barrel.rotation);
}

public class InputControl : MonoBehaviour { }

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100;

    public void ApplyDamage(float damage, Transform attacker, bool melee) => hitPoints -= damage;
}

public static class PlayAudioAtPos
{
    // Plays the clip from a short-lived object at the position.
    public static AudioSource PlayClipAt(AudioClip clip, Vector3 position, float volume)
    {
        var player = new GameObject("One shot audio");
        player.transform.position = position;
        var source = player.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.Play();
        UnityEngine.Object.Destroy(player, 2f);
        return source;
    }
}

public enum RewardVideoResults { Completed, Skipped, Failed }
public enum RewardType { Cash }

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    public bool videoReady = true;
    public bool videoSkipped;
    public event Action<RewardVideoResults, RewardType, int> OnRewardedVideoCallBack;

    void Awake() => Instance = this;

    public bool hasUnityAds_RewardedVideo() => videoReady;

    public void ShowUnityAds_RewardedVideo(RewardType type, int amount)
    {
        print("ShowUnityAds_RewardedVideo " + type + " " + amount);
        OnRewardedVideoCallBack?.Invoke(videoSkipped ? RewardVideoResults.Skipped : RewardVideoResults.Completed, type, amount);
    }

    public void ShowBanner() => print("ShowBanner");
    public void ShowRateUsPopUp() => print("ShowRateUsPopUp");
    public void ShowAdmobInterstetials() => print("ShowAdmobInterstetials");
    public void OnExitScreen() => print("OnExitScreen");
    public void OnSettingsScreen() => print("OnSettingsScreen");
    public void OnGamePause() => print("OnGamePause");
    public void OnGameFail() => print("OnGameFail");
    public void OnLoading() => print("OnLoading");
    public void SetEvent(string eventName) => print("SetEvent " + eventName);
}
