// Stands in for the ad service (ShowAdmob): no ad is shown; a rewarded video counts as watched to its end.
using UnityEngine.Events;

public class ShowAdmob
{
    static ShowAdmob instance;
    public static ShowAdmob Instance { get { return instance ?? (instance = new ShowAdmob()); } }

    public int AdsShown, InterstitialsShown;

    // The reward (may be null) is invoked at once, as when the player watches the video through.
    public void ShowAd(UnityEvent onReward)
    {
        AdsShown++;
        if (onReward != null) onReward.Invoke();
    }

    public void ShowInterstitial() { InterstitialsShown++; }
}
