using System;

/// <summary>
/// The ads SDKManager.RequestAd and RequestAds can ask the phone side for.
/// </summary>
public enum AdType
{
    ShowBanner,
    CloseBanner,
    ShowNativeBanner,
    CloseNativeBanner,
    ShowInterstitialAd,
    ShowReward,
    ShowManyAdIdInterstitialAd,
    ShowNativeInterstitialAd,
    ShowSplashAd
}

/// <summary>
/// Codes of the login, send-info and verified callbacks, sent by name.
/// </summary>
public enum callBcakState
{
    CODE_LOGIN_SUCCESS,
    CODE_LOGIN_FAILED,
    CODE_LOGIN_CANCEL,
    CODE_SEND_INFO_SUCCESS,
    CODE_SEND_INFO_FAILED,
    CODE_VERIFIED_SUCCESS_18_TO_MAX,
    CODE_VERIFIED_SUCCESS_16_TO_18,
    CODE_VERIFIED_SUCCESS_0_TO_16,
    CODE_VERIFIED_FAILED_RESUME_GAME,
    CODE_VERIFIED_FAILED_STOP_GAME
}

[Serializable]
public class SendInfo
{
    public string roleId;
    public string roleName;
    public int roleLevel;
    public string realmId;
    public string realmName;
    public string chapter;
    public int combatValue;
    public int pointValue;
}

[Serializable]
public class payCallBackInfo
{
    public int param;
    public string msg;
}

[Serializable]
public class loginVerifiedSendInfoCallBackInfo
{
    public string code;
    public string msg;
}
