/*
 * Bridges this Unity game to its Android activity. Outgoing calls get the current UnityPlayer
 * activity and invoke named Java methods on it. Public methods that take one object are targets
 * for messages sent back to the GameObject named SDKManager. One persistent instance is kept:
 * Awake registers the first and destroys later copies, and Start, on Android only, caches the
 * activity and starts a delayed verification and role-info report. Ad requests map an AdType to a
 * Java method name, while callbacks log their payloads, parse JSON ones into callback-info types
 * and compare codes with callBcakState values.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;

public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first SDKManager whose Awake runs and read by GetInstance, which creates a
    /// component only while this is still unset.
    /// </summary>
    private static SDKManager instance;
    /// <summary>
    /// ac holds the UnityPlayer class and ao its currentActivity, both assigned only in Start on
    /// Android; SDKVerified, InitializeAds, InitializeAds2 and JumpCool use ao directly and so
    /// depend on Start having run there.
    /// </summary>
    AndroidJavaClass ac;
    AndroidJavaObject ao;


    string[] ads = new string[4];

    private SDKManager()
    {

    }

    /// <summary>
    /// Awake sets instance when the component loads. If this runs before then, it creates the
    /// component on a new GameObject, whose Awake names it so that it receives native callbacks.
    /// </summary>
    public static SDKManager GetInstance()
    {
        if (instance == null)
        {
            instance = new GameObject("SDKManager").AddComponent<SDKManager>();
        }
        return instance;
    }

    void Awake()
    {
        // Renaming here means a component added to any GameObject still carries the name
        // SDKManager that native messages are addressed to.
        gameObject.name = "SDKManager";
        // A second copy, for example one placed in a scene that is loaded again, destroys its
        // whole GameObject at once, so the instance kept by DontDestroyOnLoad stays the only
        // receiver.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            // Keeps the object across scene loads, so instance and the cached ao stay valid after
            // scene changes.
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    void Start()
    {
        // On other platforms ac and ao stay null and no verification coroutine starts.
        if (Application.platform == RuntimePlatform.Android)
        {
            ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
            StartCoroutine(SDKVerified());
        }
    }



    /// <summary>
    /// Waits five seconds, calls "verified", then sends placeholder role data. Start assigns ao
    /// before it starts this coroutine.
    /// </summary>
    IEnumerator SDKVerified()
    {
        // The delay is counted in scaled game time by WaitForSeconds, so a timeScale of 0 holds
        // the coroutine here.
        yield return new WaitForSeconds(5f);
        ao.Call("verified");
        SendInfo sendInfo = new SendInfo();
        sendInfo.roleId = "default";
        sendInfo.roleName = "default";
        sendInfo.roleLevel = 0;
        sendInfo.realmId = "default";
        sendInfo.realmName = "default";
        sendInfo.chapter = "default";
        sendInfo.combatValue = 0;
        sendInfo.pointValue = 0;
        // JsonUtility writes SendInfo's serializable fields into one JSON object, which is passed
        // to sendInfo as a single string argument.
        string jsonStr = JsonUtility.ToJson(sendInfo);
        Debug.Log(jsonStr);
        ao.Call("sendInfo", jsonStr);
    }


    /// <summary>
    /// Passes the method name and arguments through unchanged; AndroidJavaObject.Call finds the
    /// Java method by name and argument types (string, string, int, int).
    /// </summary>
    void InitializeAds(string Method, string adId, string openId, int param, int limit)
    {
        ao.Call(Method, adId, openId, param, limit);
    }

    /// <summary>
    /// Same as InitializeAds but with the ad ids as a string array, which the Java method must
    /// accept as a String array.
    /// </summary>
    void InitializeAds2(string Method, string[] adIds, string openId, int gravity, int limit)
    {
        ao.Call(Method, adIds, openId, gravity, limit);
    }

    /// <summary>
    /// Looks up the activity afresh instead of using ao, so it does not depend on Start having run;
    /// off Android the call does nothing.
    /// </summary>
    public void ShowPay(string productName, string productDesc, int amount, int param)
    {

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("pay", productName, productDesc, amount, param);
        }
    }
    public void JumpCool()
    {
        // Uses the cached ao with the fixed argument 3.
        ao.Call("jump", 3);
    }
    /// <summary>
    /// Each listed AdType selects one Java method that receives param; for example
    /// RequestAds(AdType.ShowReward, 2) calls showRewardVideo(2). ShowSplashAd ignores param, and a
    /// type not listed calls nothing. The using block disposes the class reference after the call,
    /// and a null activity skips the request.
    /// </summary>
    public void RequestAds(AdType Type, int param)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {

                    if (Type == AdType.ShowBanner)
                    {
                        jo.Call("showBanner", param);
                    }
                    else if (Type == AdType.CloseBanner)
                    {
                        jo.Call("closeBanner", param);
                    }
                    else if (Type == AdType.ShowNativeBanner)
                    {
                        jo.Call("showNativeBanner", param);
                    }
                    else if (Type == AdType.CloseNativeBanner)
                    {
                        jo.Call("closeNativeBanner", param);
                    }
                    else if (Type == AdType.ShowInterstitialAd)
                    {
                        jo.Call("showInterstitialAd", param);
                    }
                    else if (Type == AdType.ShowReward)
                    {
                        jo.Call("showRewardVideo", param);
                    }
                    else if (Type == AdType.ShowManyAdIdInterstitialAd)
                    {
                        jo.Call("showMultipleNativeInterstitialAd", param);
                    }
                    else if (Type == AdType.ShowNativeInterstitialAd)
                    {
                        jo.Call("showNativeInterstitialAd", param);
                    }
                    else if (Type == AdType.ShowSplashAd)
                    {
                        jo.Call("showSplashAd");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same mapping as RequestAds, but every Java method is called without arguments.
    /// </summary>
    public void RequestAd(AdType Type)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    if (Type == AdType.ShowBanner)
                    {
                        jo.Call("showBanner");
                    }
                    else if (Type == AdType.CloseBanner)
                    {
                        jo.Call("closeBanner");
                    }
                    else if (Type == AdType.ShowNativeBanner)
                    {
                        jo.Call("showNativeBanner");
                    }
                    else if (Type == AdType.CloseNativeBanner)
                    {
                        jo.Call("closeNativeBanner");
                    }
                    else if (Type == AdType.ShowInterstitialAd)
                    {
                        jo.Call("showInterstitialAd");
                    }
                    else if (Type == AdType.ShowReward)
                    {
                        jo.Call("showRewardVideo");
                    }
                    else if (Type == AdType.ShowManyAdIdInterstitialAd)
                    {
                        jo.Call("showMultipleNativeInterstitialAd");
                    }
                    else if (Type == AdType.ShowNativeInterstitialAd)
                    {
                        jo.Call("showNativeInterstitialAd");
                    }
                    else if (Type == AdType.ShowSplashAd)
                    {
                        jo.Call("showSplashAd");
                    }
                }
            }
        }
    }

    public void onAdReady(System.Object obj)
    {
        // onAdReady, onAdClose, onAdShow, onAdFailed and onAdClick only log their payload with a
        // prefix and change no game state.
        Debug.Log("WDunity_onAdReady:" + obj.ToString());
    }

    public void onAdClose(System.Object obj)
    {
        Debug.Log("WDunity_onAdClose:" + obj.ToString());
    }

    public void onAdShow(System.Object obj)
    {
        Debug.Log("WDunity_onAdShow:" + obj.ToString());
    }

    public void onAdFailed(System.Object obj)
    {
        Debug.Log("WDunity_onAdFailed:" + obj.ToString());
    }

    public void onAdClick(System.Object obj)
    {
        Debug.Log("WDunity_onAdClick:" + obj.ToString());
    }

    public void onAdComplete()
    {
        // Takes no payload; finishing an ad grants the reward through MenuManager, so this is the
        // only ad callback here with an effect on play.
        MenuManager.instance.GetCoinCallBack();
    }

    public void paySuccess(System.Object obj)
    {
        Debug.Log("WD_LOG_paySuccess : " + (string)obj);
        string strJson = obj.ToString();
        // JsonUtility fills only those payCallBackInfo fields whose names match keys in the JSON;
        // param and msg are then logged.
        payCallBackInfo userData = JsonUtility.FromJson<payCallBackInfo>(strJson);
        Debug.Log("WD :" + userData.param);
        Debug.Log("WD :" + userData.msg);
    }
    public void payFailed(System.Object obj)
    {
        Debug.Log("WD_LOG_payFailed : " + (string)obj);
        string strJson = obj.ToString();
        // Same parsing as paySuccess; the failure is only logged.
        payCallBackInfo userData = JsonUtility.FromJson<payCallBackInfo>(strJson);
        Debug.Log("WD :" + userData.param);
        Debug.Log("WD :" + userData.msg);
    }
    public void payCancel(System.Object obj)
    {
        Debug.Log("WD_LOG_payCancel : " + (string)obj);
        string strJson = obj.ToString();
        // Same parsing as paySuccess; the cancellation is only logged.
        payCallBackInfo userData = JsonUtility.FromJson<payCallBackInfo>(strJson);
        Debug.Log("WD :" + userData.param);
        Debug.Log("WD :" + userData.msg);
    }

    public void onLogin(System.Object obj)
    {
        Debug.Log("WD_LOG_onLogin : " + (string)obj);
        string strJson = obj.ToString();
        loginVerifiedSendInfoCallBackInfo userData = JsonUtility.FromJson<loginVerifiedSendInfoCallBackInfo>(strJson);
        Debug.Log("WD :" + userData.code);
        Debug.Log("WD :" + userData.msg);
        // code is compared with the string form of each callBcakState value, so the native side
        // must send that exact text; a code matching none of them falls through every branch.
        if (userData.code == callBcakState.CODE_LOGIN_SUCCESS.ToString())
        {

        }
        else if (userData.code == callBcakState.CODE_LOGIN_FAILED.ToString())
        {
        }
        else if (userData.code == callBcakState.CODE_LOGIN_CANCEL.ToString())
        {

        }


    }
    public void onSendInfo(System.Object obj)
    {
        Debug.Log("WD_LOG_onSendInfo : " + (string)obj);
        string strJson = obj.ToString();
        loginVerifiedSendInfoCallBackInfo userData = JsonUtility.FromJson<loginVerifiedSendInfoCallBackInfo>(strJson);
        Debug.Log("WD :" + userData.code);
        Debug.Log("WD :" + userData.msg);
        // Uses the same comparison scheme as onLogin, with the send-info success and failure
        // values.
        if (userData.code == callBcakState.CODE_SEND_INFO_SUCCESS.ToString())
        {

        }
        else if (userData.code == callBcakState.CODE_SEND_INFO_FAILED.ToString())
        {

        }

    }
    public void onVerified(System.Object obj)
    {
        Debug.Log("WD_LOG_onVerified : " + (string)obj);
        string strJson = obj.ToString();
        loginVerifiedSendInfoCallBackInfo userData = JsonUtility.FromJson<loginVerifiedSendInfoCallBackInfo>(strJson);
        Debug.Log("WD :" + userData.code);
        Debug.Log("WD :" + userData.msg);
        // The five verification values are checked in turn, and any other code matches no branch.
        if (userData.code == callBcakState.CODE_VERIFIED_SUCCESS_18_TO_MAX.ToString())
        {
        }
        else if (userData.code == callBcakState.CODE_VERIFIED_SUCCESS_16_TO_18.ToString())
        {

        }
        else if (userData.code == callBcakState.CODE_VERIFIED_SUCCESS_0_TO_16.ToString())
        {

        }
        else if (userData.code == callBcakState.CODE_VERIFIED_FAILED_RESUME_GAME.ToString())
        {


        }
        else if (userData.code == callBcakState.CODE_VERIFIED_FAILED_STOP_GAME.ToString())
        {

        }
    }

    /// <summary>
    /// Asks the activity to run onQuitGame; Application.Quit is not called here, so closing the app
    /// is left to the Java side.
    /// </summary>
    public void Quit_Unity()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    jo.Call("onQuitGame");
                }
            }
        }
    }
}
