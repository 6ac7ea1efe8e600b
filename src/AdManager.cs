/*
 * Keeps one ad helper alive across scene loads, picks ad unit ids for the platform, starts the
 * admob plugin with them and preloads an interstitial. Other scripts reach it through the static
 * Instance to show a top banner or, at random, a loaded interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdManager : MonoBehaviour {
    #region Fields
    public string bannerId;//own banner id
    public string bigBannerId;//own big banner id
    #endregion

    #region Instance
    /// <summary>
    /// Assigned in Start, so it stays null until this component has started.
    /// </summary>
    public static AdManager Instance{ get; set;}

    #endregion

    #region Init
    void Start () {
        Instance = this;
		DontDestroyOnLoad(gameObject);
        // On platforms other than Android and iOS, the ids already in the serialized fields are
        // kept.
        if (Application.platform == RuntimePlatform.Android) {
            bannerId = "ANDROID_BANNER_AD_UNIT_ID";
            bigBannerId = "ANDROID_INTERSTITIAL_AD_UNIT_ID";
        } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
            bannerId = "IOS_BANNER_AD_UNIT_ID";
            bigBannerId = "IOS_INTERSTITIAL_AD_UNIT_ID";
        }

        admob.Admob.Instance().initAdmob(bannerId,bigBannerId);
        // Requests the first interstitial right after init, so one may already be ready when
        // showBigbanner is first called.
        admob.Admob.Instance().loadInterstitial();
    }
    #endregion

    #region Public Methods
    public void showBanner(){
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner,admob.AdPosition.TOP_CENTER,0,"defaultBanner");
    }
    public void hideBanner(){

    }
    public void loadNewBigBanner(){
        // Requests a new interstitial only when none is ready, so a loaded ad is not reloaded.
        if (!admob.Admob.Instance().isInterstitialReady()) {
			admob.Admob.Instance().loadInterstitial();
		}
    }
    public void showBigbanner(){
        // With int bounds the upper value is excluded, giving 0, 1 or 2, so the interstitial shows
        // on about one call in three and only if one is loaded.
        int randomNumber= Random.Range(0,3);
        if (randomNumber==0) {
             if (admob.Admob.Instance().isInterstitialReady()) {
			    admob.Admob.Instance().showInterstitial();
		    }
        }
    }
    #endregion

    #region Callback

    #endregion


}
