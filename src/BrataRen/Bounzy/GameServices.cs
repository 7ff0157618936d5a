using System;
using System.Linq;
using Entitas;
using BrataRen.Bounzy;
using UnityEngine;
using Framework = BrataRen.Framework;

/// <summary>
/// Static entry point that boots the app framework, registers every backend service once and hands
/// them out by type.
/// </summary>
public static class GameServices
{
    public static bool IsInit { get; private set; }

    private static Action callback;

    /// <summary>
    /// The callback is stored and run only after the framework raises its init-complete event, so
    /// callers must not touch services before it fires.
    /// </summary>
    public static void Initialize(System.Action i_callback)
    {
        callback = i_callback;
        string testKey = "YOUR_APP_ID";

        // The listener is added before Init so the completion event cannot be raised before anyone
        // is subscribed.
        Framework.Core.EventSystem.EventDispatcher
            .AddEventListener("ggapp-init-complete", (Framework.Core.EventSystem.EventDispatcher.
                EventDispatchAction) InitGGAppCallback, true);
        Framework.Core.App.GGApp.Init(
            new Framework.Core.App.GGAppConfig(testKey, OnABRegisterSuccess, OnABRegisterFail,
                OnABExitTest,
                OnABTestBootFlowCompleted, DeleteDataFromDevice),
            null);
    }

    /// <summary>
    /// Runs once the framework has started; registers services, then marks the class ready and runs
    /// the stored callback.
    /// </summary>
    public static void
        InitGGAppCallback(string i_eventType, System.Collections.Generic.Dictionary<string, object> i_payload)
    {
        #region Register Services

        // Each interface type maps to one provider; the getters below look services up by exactly
        // these keys, so a service registered under another type is not found through them.
        Framework.Services.ServiceLocator.Instance.LoadServices(
            new System.Collections.Generic.Dictionary<Type, Framework.Services.IService>()
            {
                {
                    typeof(Framework.Services.AudioService.IMusicAudio), new Framework.Services.AudioService.AudioProvider()
                },
                {
                    typeof(INotification), new NotificationProvider()
                },
                {
                    typeof(Framework.Services.StoreSystem.IStore), InitStoreProvider()
                },
                {
                    typeof(Framework.Services.Advertising.IAdvertising), InitAdProvider()
                },
                {
                    typeof(StoreManager), new StoreManager()
                },
                {
                    typeof(Framework.Services.TimeService.ServerTime), new Framework.Services.TimeService.ServerTime()
                },
                {
                    typeof(ChestService), new ChestService()
                },
                {
                    typeof(IAdProvider), new AdService()
                },
                {
                    typeof(IReviewRequestService), new ReviewRequestService()
                },
                {
                    typeof(OfferProvider), new OfferProvider()
                },
                {
                    typeof(Framework.Services.InstrumentsSDK.IInstrumentsSDKService),
                    new Framework.Services.InstrumentsSDK.InstrumentsSDKService()
                },
                {
                    typeof(Framework.Services.OFACIntegrationSDK.IOFACIntegrationService),
                    new Framework.Services.OFACIntegrationSDK.OFACIntegrationService()
                },
                {
                    typeof(Framework.Services.GameBackend.IGameBackendService), new Framework.Services.GameBackend.LocalGameBackend()
                },
                {
                    typeof(ITournamentService), new BrataRen.ALDATIA.TournamentService()
                }
            }, null);

        #endregion

        // Ads are linked to analytics only after both are resolvable, which is why this follows
        // the service registration.
        GetAds().RegisterProvider(GetAnalytics());
        GetNotifications().Init();
        // IsInit is set before the callback runs so code inside the callback already sees the
        // services as ready.
        IsInit = true;
        if (callback != null)
        {
            callback();
        }

        // Cleared so a second init-complete event cannot run the same callback twice.
        callback = null;
    }

    /// <summary>
    /// The persistency, user, analytics and GDPR services are not in the dictionary above; they are
    /// looked up from whatever the framework itself registered.
    /// </summary>
    public static Framework.Services.Database.IPersistencyService GetDB()
    {
        return Framework.Services.ServiceLocator.Instance.
            GetService<Framework.Services.Database.IPersistencyService>();
    }

    public static Framework.Services.AudioService.IMusicAudio GetAudioService()
    {
        return Framework.Services.ServiceLocator.Instance.
            GetService<Framework.Services.AudioService.IMusicAudio>();
    }

    public static Framework.Services.UserService.IUserService GetUserService()
    {
        return Framework.Services.ServiceLocator.Instance.
            GetService<Framework.Services.UserService.IUserService>();
    }

    public static Framework.Services.Analytics.IAnalytics GetAnalytics()
    {
        return Framework.Services.ServiceLocator.Instance.
            GetService<Framework.Services.Analytics.IAnalytics>();
    }

    public static INotification GetNotifications()
    {
        return Framework.Services.ServiceLocator.Instance.
            GetService<INotification>();
    }

    public static Framework.Services.TimeService.ServerTime GetServerTime()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<Framework.Services.TimeService.ServerTime>();
    }

    public static ChestService GetChestService()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<ChestService>();
    }

    public static Framework.Services.StoreSystem.IStore GetStore()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<Framework.Services.StoreSystem.IStore>();
    }

    public static StoreManager GetStoreManager()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<StoreManager>();
    }

    public static Framework.Services.Advertising.IAdvertising GetAds()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<Framework.Services.Advertising.IAdvertising>();
    }

    public static IAdProvider GetAdManager()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<IAdProvider>();
    }

    public static IReviewRequestService GetReviewRequestService()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<IReviewRequestService>();
    }

    public static OfferProvider GetOffers()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<OfferProvider>();
    }

    public static ITournamentService GetTournamentService()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<ITournamentService>();
    }

    public static Framework.Services.GameBackend.IGameBackendService GetBackendService()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<Framework.Services.GameBackend.IGameBackendService>();
    }

    public static Framework.Services.DataPolicy.IGDPRClientService GetGDPRClientService()
    {
        return Framework.Services.ServiceLocator.Instance.
            GetService<Framework.Services.DataPolicy.IGDPRClientService>();
    }

    private static Framework.Services.StoreSystem.IStore InitStoreProvider()
    {
        return new Framework.Services.StoreSystem.AndroidStoreAdapter(new StoreConfig());
    }

    /// <summary>
    /// Logs every configured ad unit once at startup, one line per entry: device type, info id,
    /// unit id, ad type.
    /// </summary>
    private static Framework.Services.Advertising.IAdvertising InitAdProvider()
    {
        String log = "Ad Ids\n";
        foreach (var i in MoPubAdConfig.IDs)
        {
            log += String.Format("{0} - {1} - {2} - {3}\n", i.deviceType, i.infoId, i.adUnitId, i.adType);
        }

        Debug.Log(log);
        return new Framework.Services.Advertising.MoPubAdapter(MoPubAdConfig.IDs, "BANNER", true, null, null,
            MoPubAdConfig.TestMode);
    }

    /// <summary>
    /// Wipes analytics data, the game database and PlayerPrefs; Save flushes the PlayerPrefs
    /// deletion to disk at once.
    /// </summary>
    private static void DeleteDataFromDevice()
    {
        GetAnalytics().DestroyAnalyticsData();
        GetDB().DeleteAll();
        // Destroy Unity PlayerPrefs
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each variant attribute is written to the DB as a string under its own key, alongside the
    /// test and variant keys, before the game starts.
    /// </summary>
    private static void OnABRegisterSuccess(Framework.Services.ABTesting.ABTestInstanceData i_testInstanceData)
    {
        //Apply data to DB.
        foreach (var attribute in i_testInstanceData.VariandDataAsDict)
        {
            Debug.Log("Key:" + attribute.Key + "Value:" + attribute.Value);
            GetDB().SetString(attribute.Key, attribute.Value.ToString());
        }

        GetDB().SetString("abtestkey", i_testInstanceData.TestKey);
        GetDB().SetString("abtestvariantkey", i_testInstanceData.VariantKey);
        StartGame();
    }

    /// <summary>
    /// A failed A/B registration still starts the game, just without variant data.
    /// </summary>
    private static void OnABRegisterFail(int i_errorCode, string i_errorMessage)
    {
        StartGame();
    }

    private static void OnABExitTest(string i_testKey, string i_extraPayload = null)
    {
    }

    private static void OnABTestBootFlowCompleted()
    {
    }

    private static void StartGame()
    {
    }
}

