using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows an interstitial through Unity Ads when one is ready; each scene holds one of these.
/// </summary>
public class AdsCalling : MonoBehaviour
{
    public void ShowInterstialAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
}
