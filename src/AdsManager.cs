/*
 * Shows full-screen ads and offers a rewarded coin ad on a schedule kept by two static counters,
 * which persist between scene loads. Each Start decrements both counters. When the first counter
 * reaches zero it resets to 5 and shows an ad if one is ready. When the second reaches zero it
 * resets to 7 and reveals the free-coins button and text. ShowAwardAd plays a zone's ad with
 * AdCallBackHandler as its callback, which pays out through the HitDestroy found at Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {

    /// <summary>
    /// Starts at 5 and each Start takes one off (4, 3, 2, 1, 0), so the fifth Start shows an ad.
    /// </summary>
    static public int counterForAds = TimeLeft;
    /// <summary>
    /// Starts at 7, so the button appears on every seventh Start.
    /// </summary>
    static public int counterForAdsAward = TimeLeftAward;

    const int TimeLeft = 5;
    const int TimeLeftAward = 7;

    HitDestroy TotalCoinScrp;
    public Image FreeCoinsBtn;
    public Text FreeCoinTxt;

    void Awake()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
    }

    void Start()
    {

        // AdCallBackHandler adds coins through this reference, so a HitDestroy must exist in the
        // scene.
        TotalCoinScrp = FindObjectOfType <HitDestroy>();
        FreeCoinsBtn.enabled = false;
        FreeCoinTxt.enabled = false;

        counterForAds--;
        counterForAdsAward--;

        if(counterForAds <= 0)
        {
            ResetCounter();
            ShowAdd();
        }

        if (counterForAdsAward <= 0)
        {
            ResetCounterAward();
            MakeAddVisible();
        }
    }

    void ShowAdd()
    {
        if (Advertisement.IsReady())
            Advertisement.Show();
    }

    public static void ResetCounter()
    {
        counterForAds = TimeLeft;
    }

    IEnumerator WaitForAdd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;

    }
    public void ShowAwardAd(string zone)
    {  
        var options = new ShowOptions();
        options.resultCallback = AdCallBackHandler;
        if(Advertisement.IsReady(zone))
            Advertisement.Show(zone, options);

    }

    void AdCallBackHandler(ShowResult result)
    {
        switch (result)  
        { 
            // Only a fully watched ad pays out; skipped or failed views fall to default and change
            // nothing.
            case ShowResult.Finished:
                FreeCoinsBtn.enabled = false;
                FreeCoinTxt.enabled = false;
                TotalCoinScrp.TotalCoin += 5;
                // Saving under Coin lets the other scripts that poll this key see the new total.
                PlayerPrefs.SetInt("Coin", TotalCoinScrp.TotalCoin);
                Debug.Log("Ganha Moeda");
                Application.LoadLevel(1);
                break;
            default:
                break;
        }
    }

    public void ResetCounterAward()
    { 
        counterForAdsAward = TimeLeftAward;
    }

    void MakeAddVisible()
    {
        FreeCoinsBtn.enabled = true;
        FreeCoinTxt.enabled = true;
    }
}
