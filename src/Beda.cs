/*
 * The ad gate on the menu camera. AdRed asks the ads service whether an ad is loaded; the ad
 * button's ShowAd plays it, and when it has been watched to the end MenuCamUI is told through
 * WatchedNow.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Beda : MonoBehaviour
{
    public string gameId;
    public bool AdReady;

    void Start()
    {
        Advertisement.Initialize(gameId);
    }

    public void AdRed()
    {
        AdReady = Advertisement.IsReady();
    }

    /// <summary>
    /// Called by the AdButton's onClick.
    /// </summary>
    public void ShowAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdResult;
        Advertisement.Show(options);
    }

    void AdResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            gameObject.GetComponent<MenuCamUI>().WatchedNow = true;
            AdReady = false;
        }
    }
}
