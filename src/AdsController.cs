/*
 * Keeps one persistent ad manager alive across scene loads and routes interstitial and top/bottom
 * banner requests to UM_AdManager, skipping the show and create calls when GameConfig.isAdRemoved
 * is set. When the ad SDK is not yet initialised, the show and create methods only start
 * initialisation, so callers must repeat the request later. Interstitials are throttled by a
 * timestamp saved through ES2, and each banner id is kept in a field.
 */
using System;
using UnityEngine;

public class AdsController : MonoBehaviour {
    private DateTime interstitialAdsDate;
    static AdsController _instance;
    public static AdsController Instance {
        get {
            // Lazy lookup for callers that run before Awake; this stays null if no AdsController
            // exists in the scene.
            if (!_instance) _instance = (AdsController)FindObjectOfType(typeof(AdsController));
            return _instance;
        }
    }

    /// <summary>
    /// Minimum gap between interstitials; the elapsed time must be strictly greater than this
    /// value.
    /// </summary>
    public double timeShowInterstitialInMinutes;

    void Awake() {
        // A second copy, for example one from reloading the first scene, destroys itself so only
        // the original instance survives.
        if (_instance && _instance != this) DestroyImmediate(gameObject);
        else {
            DontDestroyOnLoad(gameObject);
            _instance = this;
        }
    }

    // Interstitial
    public void ShowInterstitialAds() {
        if (GameConfig.isAdRemoved) return;
    // If the SDK is not initialised, this call only initialises it and shows nothing.
    if (!UM_AdManager.IsInited) {
            UM_AdManager.Init();
    } else {
        if (Application.internetReachability != NetworkReachability.NotReachable) {
        // Example: last shown at 10:00, now 10:04, limit 3 gives 4 > 3, so the new time is saved
        // and the ad is shown. At exactly 3 minutes nothing happens.
        if (ES2.Exists("InterstitialTime")) {	
                interstitialAdsDate = DateTime.Parse(ES2.Load<String>("InterstitialTime"));
				TimeSpan span = DateTime.Now.Subtract(interstitialAdsDate);
				double timeDifferents = span.TotalMinutes;
                Debug.Log(timeDifferents);
				if (timeDifferents > timeShowInterstitialInMinutes) {
                    ES2.Save<String>(DateTime.Now.ToString(), "InterstitialTime");
                    UM_AdManager.StartInterstitialAd();
                    Debug.Log("ShowInterstitialAds");
				}	
	   } else {
            // With no saved time yet, the first request always shows an ad and starts the timer.
            ES2.Save<String>(DateTime.Now.ToString(), "InterstitialTime");
            UM_AdManager.StartInterstitialAd();
	   }
		}
		}
    }
        
    public void Init() {
        if (!UM_AdManager.IsInited) {
            UM_AdManager.Init();
        }
    }

    public void CreateTopBanner() {
        if (GameConfig.isAdRemoved) return;
        
        if (!UM_AdManager.IsInited) {
            UM_AdManager.Init();
        } else {
            // A value of -1 means no banner has been created, so later calls reuse the existing
            // banner.
            if (topBanner == -1) topBanner = UM_AdManager.CreateAdBanner(TextAnchor.UpperCenter);
            else ShowTopBanner();
        }
    }

    public void CreateBottomBanner() {
        if (GameConfig.isAdRemoved) return;
        
        if (!UM_AdManager.IsInited) {
            UM_AdManager.Init();
        } else {
            if (bottomBanner == -1) bottomBanner = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter);
            else ShowBottomBanner();
        }
    }
 
    /// <summary>
    /// These hold ids returned by CreateAdBanner, and -1 means not created.
    /// </summary>
    private int topBanner = -1;
    private int bottomBanner = -1;


    public void ShowTopBanner() {
        if (GameConfig.isAdRemoved) return;
        
        if (UM_AdManager.IsBannerLoaded(topBanner)) {
            if (!UM_AdManager.IsBannerOnScreen(topBanner)) {
                UM_AdManager.ShowBanner(topBanner);  
                
            }
        }
    }

    public void ShowBottomBanner() {
        if (GameConfig.isAdRemoved) return;
        
       if (UM_AdManager.IsBannerLoaded(bottomBanner)) {
            if (!UM_AdManager.IsBannerOnScreen(bottomBanner)) {
                UM_AdManager.ShowBanner(bottomBanner);    
                 
            }
        }
    }

    /// <summary>
    /// Hiding ignores isAdRemoved, so banners can still be hidden after ads are removed.
    /// </summary>
    public void HideTopBanner() {
        if (UM_AdManager.IsBannerOnScreen(topBanner)) {
           UM_AdManager.HideBanner(topBanner);
        }
    }

    public void HideBottomBanner() {
        if (UM_AdManager.IsBannerOnScreen(bottomBanner)) {
            UM_AdManager.HideBanner(bottomBanner);
        }
    }

    public void RefreshTopBanner() {
        if (UM_AdManager.IsBannerLoaded(topBanner)) {
            UM_AdManager.RefreshBanner(topBanner);
        }
    }

    public void RefreshBottomBanner() {
        if (UM_AdManager.IsBannerLoaded(bottomBanner)) {
            UM_AdManager.RefreshBanner(bottomBanner);
        }
    }

    /// <summary>
    /// The id is kept after destroying, so a later CreateTopBanner calls ShowTopBanner instead of
    /// creating a new banner.
    /// </summary>
    public void DestroyTopBanner() {
        if (UM_AdManager.IsBannerLoaded(topBanner)) {
            UM_AdManager.DestroyBanner(topBanner);
        }
    }

    public void DestroyBottomBanner() {
        if (UM_AdManager.IsBannerLoaded(bottomBanner)) {
            UM_AdManager.DestroyBanner(bottomBanner);
        }
    }
}
