/*
 * Connects the game's Unity scripts to native helpers for ads, local notifications, analytics,
 * in-app purchases and Google Play Games. On Android, Awake fetches the Java plugin singleton,
 * names the callback object and passes it the current activity. Then, outside the macOS editor, a
 * static flag lets the MoPub units and the daily reminder be set up only once per process. Most
 * public methods forward to static helper classes using fixed unit or leaderboard ids. Native code
 * calls back by name into the handler methods, which log and then raise static events, so
 * subscribers need no reference to this component.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///Class For Passing Commands From Unity To Android And IOS
/// </summary>
public class OziPlugin : MonoBehaviour
{
    //################################ ANDROID 
    public static AndroidJavaObject pluginObject;
    public static AndroidJavaClass pluginClass;

    /// <summary>
    /// Static, so it survives scene reloads and extra copies of this component and stops ad units
    /// and reminders from being registered twice.
    /// </summary>
    private static bool PluginIntitalized = false;

    /// <summary>
    /// All events are static and raised only by the matching handler methods below; a subscriber
    /// stays referenced until it unsubscribes.
    /// </summary>
    public static event System.Action onPopulateAppInstallAdLoadedEvent;

    public static event System.Action onPopulateContentAdLoadedEvent;

    public static event System.Action NativeonAdLoadedEvent;
    public static event System.Action NativeonAdFailedToLoadEvent;
    public static event System.Action NativeonAdOpenedEvent;
    public static event System.Action NativeonAdLeftApplicationEvent;
    public static event System.Action NativeonAdClosedEvent;

    //#################################################### Initialization Of Plugin Methods ########################################################

    void Awake()
    {
        // Reached before any platform check, ahead of the RegisterNotification call further down
        // that uses the same accessor.
        NotificationManager.Instance();

        #region ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            pluginClass = new AndroidJavaClass("com.plugin.firebase.OziPlugin");

            if (pluginClass != null)
            {
                // The Java side exposes its singleton through a static "instance" method; the name
                // passed next is the GameObject it will message, so the handlers here receive
                // calls only if this component's object carries that name.
                pluginObject = pluginClass.CallStatic<AndroidJavaObject>("instance");
                pluginObject.Call("SetUnityCallbackListener", "GooglePlugin");

                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                // UnityPlayer.currentActivity is the running Android activity that the Java plugin
                // needs as its context.
                AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                pluginObject.Call("setMainContext", activity);
                pluginObject.Call("setIsUnityBuild", true);
            }
        }
        #endregion

        //========================== notifications Init
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            if (!PluginIntitalized)
            {
                Debug.Log("int the ozi pulgin");
                // All four ad units are added before initMoPubPlugin is called.
                MoPubAds.addBannerAdUnit(MoPubAds._bannerAdUnitId);

                MoPubAds.addInterstitialAdUnit(MoPubAds._interstitialOnStartId);
                MoPubAds.addInterstitialAdUnit(MoPubAds._interstitialOnGpEndId);
                MoPubAds.addRewardedAdUnit(MoPubAds._rewardedOnCarSelection);

                MoPubAds.initMoPubPlugin();
                MoPubAds.showLogs(true);

                //===== REGISTER LOCAL NOTIFICATIONS NOTIFICATIONS ==========
                RegisterNotification();

                // Set only after every step succeeds, so an exception earlier leaves the flag
                // false and a later Awake tries again.
                PluginIntitalized = true;
            }
        }
    }


    //################################ Public Methods ########################################
    public void CreatBanner()
    {
        // ShowBanner and HideBanner act on the same unit id, so the banner is created here first,
        // anchored top-left.
        MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
    }
    public void ShowBanner()
    {
        MoPubAds.showBanner(MoPubAds._bannerAdUnitId);
    }
    public void HideBanner()
    {
        MoPubAds.hideBanner(MoPubAds._bannerAdUnitId);
    }

    /// <summary>
    /// The end-of-gameplay interstitial is loaded and shown in separate calls; ShowGPAd works on
    /// whatever this load fetched.
    /// </summary>
    public void LoadGPAd()
    {
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
    }

    public void ShowGPAd()
    {
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
    }

    /// <summary>
    /// Uses the on-start unit, separate from the gameplay-end unit above, so the two interstitials
    /// load and show independently.
    /// </summary>
    public void LoadInterstitital()
    {
        MoPubAds.loadAd(MoPubAds._interstitialOnStartId);
    }

    public void ShowInterstitital()
    {
        MoPubAds.showAd(MoPubAds._interstitialOnStartId);
    }

    public void InitRewardedVideoAd()
    {
        Debug.Log("*** Unity ***  Init Rewarded Ads ");
    }
    public void LoadRewardedVideo()
    {
        Debug.Log("*** Unity ***  Fetching Rewarded Ads ");
   }
    public void ShowRewardedVideo()
    {
        Debug.Log("*** Unity ***  Showing Rewarded Ads ");
  }

    void Start()
    {
    }

    //########################### Notifications

    public void RegisterNotification()
    {
        // Sets the caption text before the reminder is registered below.
        NotificationManager.Instance().SetCaptian("Super Spider Robot Battle Hero");
        // The time is "now", so the first reminder fires at once or at the next daily slot the
        // manager computes, then repeats each day.
        var firstReminder = new NotificationManager.NotificationTime(System.DateTime.Now);

        // Registers one repeating reminder on the daily interval, passing the remaining arguments
        // through unchanged.
        NotificationManager.Instance().RegisterNotification(firstReminder, NotificationManager.INTERVAL_EVERY_DAY, 2, true, "Get Back To Fight Down Evil Robots and Iron Spiders Evading Our World... !");
    }

    //###################################################### GOOGLE ANALYTICS CALLS #######################################
    public void LogEvent()
    {
        Debug.Log("Login Google Analytics Event");

        GoogleAnalyticsV4.getInstance().LogEvent("<Event_Name>", "<Event_Category>", "<Event Label>",1);
    }

    //============ Log Screens
    public void LogScreen(string Screen)
    {
        Debug.Log("Login Google Analytics Event");
        // The caller supplies the screen name; the log text is shared with LogEvent.
        GoogleAnalyticsV4.getInstance().LogScreen(Screen);
    }

    //################################################################ NATIVE ADVERTISEMENT ##########################################################
    public void InitNativeAd()
    {
        // Passes a 350 by 150 size, offsets of 0 and 100, and top gravity; ShowNativeAd and
        // HideNativeAd take no id, so they act on this single native ad.
        MoPubAds.initNativeAd(350, 150, 0f, 100f, NativeAds.GRAVITY.GRAVITY_TOP);
    }

    public void ShowNativeAd()
    {
        MoPubAds.ShowNativeAd();
    }

    public void HideNativeAd()
    {
  	  MoPubAds.HideNativeAd();
    }

    //===================== NATIVE ADVERTISEMENTS CALLBACKS (EVENT FIRE)

    //========= ADVERTISEMENT LOADED Success (UNITYSENDMESSAGE FUNCTION)
    public void onPopulateAppInstallAdLoaded()
    {
        Debug.Log("***** UnitySendMessage ****** onPopulateAppInstallAdLoaded");
        // Both populate handlers ask NativeAds to load the ad content before raising their event,
        // so subscribers run after that call.
        NativeAds.Instance().LoadAdContent();

        //========= EVENT HANAL EXECUTION
        if (onPopulateAppInstallAdLoadedEvent != null)
        {
            onPopulateAppInstallAdLoadedEvent();
        }
    }

    public void onPopulateContentAdLoaded()
    {
        Debug.Log("***** UnitySendMessage ****** onPopulateContentAdLoaded");
        NativeAds.Instance().LoadAdContent();
        //========= EVENT HANAL EXECUTION
        if (onPopulateContentAdLoadedEvent != null)
        {
            onPopulateContentAdLoadedEvent();
        }
    }


    //========= ADVERTISEMENT LOADED Success (UNITYSENDMESSAGE FUNCTION)
    public void NativeonAdLoaded()
    {
        Debug.Log("***** UnitySendMessage ****** NativeonAdLoaded");

        //========= EVENT HANAL EXECUTION
        if (NativeonAdLoadedEvent != null)
        {
            // Each handler checks for null because raising an event with no subscribers would
            // throw.
            NativeonAdLoadedEvent();
        }
    }

    //========= ADVERTISEMENT LOAD FAILED (UNITYSENDMESSAGE FUNCTION)
    public void NativeonAdFailedToLoad(string errorCode)
    {
        // The error code arrives from native code as a string.
        Debug.Log("***** UnitySendMessage ****** NativeonAdFailedToLoad");

        //========= EVENT HANAL EXECUTION
        if (NativeonAdFailedToLoadEvent != null)
        {
            NativeonAdFailedToLoadEvent();
        }
    }

    //ADVERTISEMENT TOUCH (Opened) (UNITYSENDMESSAGE FUNCTION)
    public void NativeonAdOpened()
    {
        Debug.Log("***** UnitySendMessage ****** NativeonAdOpened");

        //========= EVENT HANAL EXECUTION
        if (NativeonAdOpenedEvent != null)
        {
            NativeonAdOpenedEvent();
        }
    }

    //ADVERTISEMENT TOUCH (Open Another Application) (UNITYSENDMESSAGE FUNCTION)
    public void NativeonAdLeftApplication()
    {
        Debug.Log("***** UnitySendMessage ****** NativeonAdLeftApplication");

        //========= EVENT HANAL EXECUTION
        if (NativeonAdLeftApplicationEvent != null)
        {
            NativeonAdLeftApplicationEvent();
        }
    }

    //ADVERTISEMENT TOUCH (CLOSED) (UNITYSENDMESSAGE FUNCTION)
    public void NativeonAdClosed()
    {
        Debug.Log("***** UnitySendMessage ****** NativeonAdClosed");

        //========= EVENT HANAL EXECUTION
        if (NativeonAdClosedEvent != null)
        {
            NativeonAdClosedEvent();
        }
    }

    //##################################################################################################
    //########################## INAPP PURCHASE CONTROLLLERS

    //============= CHECK CURRENT INAPP PURCHASE STATUS
    public void QueryInventory()
    {
        // The IAP calls in this group forward straight to IAPPlugin with no checks of their own.
        IAPPlugin.QueryInventory();
    }

    //============= CALL FOR INAPP PURCHASE
    public void BuyProduct(string skuId)
    {
        // The sku id is passed through as given; an empty or unknown id is not checked here.
        IAPPlugin.BuyProduct(skuId);
    }

    //============= FOR RESTORING PRUCHASE ITEMS AFTER REINSTALl THE GAME
    public void RestorePurchases()
    {
        IAPPlugin.RestorePurchases();
    }

    //============ DEBUGGIN MODE FOR INAPP PURCHASE ================
    public void setDebuggingEnabled(bool isEnabled)
    {
        IAPPlugin.setDebuggingEnabled(isEnabled);
    }

    //################ LOGGING PURCHASE EVENTS

    //============== IF PURCHASE MADE ================
    public void PurchaseSuccessfullEvent(string categoryName, string skuId, float value)
    {
        // Only logs the purchase, tagged with this object's name; no event is raised.
        Debug.Log("*** Unity *** " + this.name + "  *** PurchaseSuccessfullEvent " + " { SkuId: " + skuId + " } : { CategoryName: " + categoryName + " } : { Value: " + value + " }");
    }

    //============== RESTORING ITEMS AFTER INSTALLING ================
    public void RestorePurchaseSuccessfullEvent(string categoryName, string skuId, float value)
    {
        // Same log format as PurchaseSuccessfullEvent, used for items restored after reinstalling.
        Debug.Log("*** Unity *** " + this.name + "  *** RestorePurchaseSuccessfullEvent " + " { SkuId: " + skuId + " } : { CategoryName: " + categoryName + " } : { Value: " + value + " }");
    }

    //############################################# GOOGLE PLAY GAMES  METHODS ################################################################

    public void GoogleSignIn()
    {
        GooglePlayCenterWrapper.beginSignIn();
    }

    //====================== Show Leaderboard
    public void ShowLeaderboard(string leaderboardId)
    {
      // When signed in, the leaderboard is shown directly; otherwise sign-in starts and
      // showLeaderboard is called straight after, without waiting for sign-in to finish.
      if (isGoogleSignedIn())
       {
           GooglePlayCenterWrapper.showLeaderboard(leaderboardId);
       }
       else
       {
           GoogleSignIn();
           GooglePlayCenterWrapper.showLeaderboard(leaderboardId);
       }
    }

    //=================== Show Achievements
    public void ShowAchievements()
    {
        GooglePlayCenterWrapper.showAchievements();
    }

    //=================== Send Unlock Achievements
    public void UnlockAchievement()
    {
        // Always unlocks the same achievement id.
        GooglePlayCenterWrapper.unlockAchievement(GameAchievementAndroid.firstach);
    }

    //=================== Send Score
    public static void SubmitScore(int score)
    {
        // Static so it can be called without an instance; it submits to one fixed leaderboard and,
        // unlike ShowLeaderboard, does not check sign-in first.
        GooglePlayCenterWrapper.submitScore(GameLeaderboardAndroid.leaderboard_mafia_crime_city_police_squad, score);
    }

    //======================== check google signed or not
    public bool isGoogleSignedIn()
    {
        return GooglePlayCenterWrapper.isSignedIn();
    }
}
