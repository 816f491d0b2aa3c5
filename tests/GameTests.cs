/*
 * Integration tests that drive the game by feeding command lines to Host.Run, then assert on
 * GameManager, LevelSelectionDemo, MenuManager, PlayerPrefs and the engine objects. Console output
 * is captured so platform calls such as "phone: showBanner()" and "WD :" log lines can be checked
 * as text. xUnit builds a new instance for every test, so each test gets its own writer and a
 * Host.Start call. Tests that loop over cases call Host.Start again before each case.
 * Console.SetOut and the engine state are process-wide, which is why parallel runs are switched
 * off.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each task of the game from the example's entry point, then the rules those tasks rest on.
/// </summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Console.SetOut is global, so every later write from the game in this test lands in this
        // writer until the next test's constructor replaces it.
        Console.SetOut(output);
        Host.Start();
    }

    /// <summary>
    /// Game and Truck are looked up on each read rather than stored, so after a scene change or
    /// another Host.Start they refer to the current GameManager and player.
    /// </summary>
    static GameManager Game => GameManager.instance;
    static Rigidbody Truck => Game.Player.GetComponent<Rigidbody>();
    /// <summary>
    /// Everything written since this test's constructor ran; tests check it with Assert.Contains,
    /// so a match anywhere in the text counts.
    /// </summary>
    string Log => output.ToString();

    /// <summary>
    /// Each string is one command passed to Host.Run in the order given. The tests use the forms
    /// call, wait, key, enter, exit and drag.
    /// </summary>
    static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    static void Play(int level)
    {
        // Picks the first mode, then the level button, and ends with a short wait before the
        // caller reads GameManager.instance.
        Do("call LevelSelectionDemo OnClickFirstMode", "call LevelSelectionDemo OnClickLevel " + level, "wait 0.1");
    }

    /// <summary>
    /// Unlike GameObject.Find, this also matches inactive objects, which lets the tests check that
    /// a named object was hidden. First throws if no object has the name.
    /// </summary>
    static GameObject Named(string name) => Engine.Objects.First(o => o.name == name);
    /// <summary>
    /// The child index is zero-based on the panel's transform.
    /// </summary>
    static Button LevelButton(GameObject panel, int child) => panel.transform.GetChild(child).GetComponent<Button>();

    /// <summary>
    /// The state that both a fresh level and a resume must restore: gameplay panel shown, pause
    /// panel hidden, normal time scale, truck body not kinematic and audio unpaused.
    /// </summary>
    static void AssertPlaying()
    {
        Assert.True(Game.GamePlayPanel.activeSelf);
        Assert.False(Game.PausePanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Truck.isKinematic);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void LevelStartShowsTheLevelAndItsTruck()
    {
        // With these two saved values, the test expects the AllLevels and lockwinter objects to be
        // hidden while alltrucks stays shown.
        PlayerPrefs.SetString("AllLevels", "true");
        PlayerPrefs.SetString("lockwinter", "FalsButton");
        Play(4);
        // Level n uses child n - 1, so level 4 reads child 3 of RespawnPoints, LevelsData and
        // playerpositions, and child 2 (level 3) must stay off.
        Assert.True(Game.RespawnPoints.transform.GetChild(3).gameObject.activeSelf);
        Assert.True(Game.LevelsData.transform.GetChild(3).gameObject.activeSelf);
        Assert.False(Game.LevelsData.transform.GetChild(2).gameObject.activeSelf);
        Assert.Equal("Truck1", Game.Player.gameObject.name);
        Assert.Equal(Game.playerpositions.transform.GetChild(3).position, Game.Player.position);
        Assert.Equal(Game.playerpositions.transform.GetChild(3).localEulerAngles, Game.Player.localEulerAngles);
        Assert.True(Game.env[0].activeSelf);
        Assert.All(Game.RoadMaterial, m => Assert.Same(Game.NewTextures[0], m.mainTexture));
        Assert.Same(Game.skyboxes[0], RenderSettings.skybox);
        Assert.False(Game.SnowParticles.activeSelf);
        Assert.False(Named("AllLevels").activeSelf);
        Assert.False(Named("lockwinter").activeSelf);
        Assert.True(Named("alltrucks").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Index"));
        Assert.Same(Game.MusicGroup[1], Game.PlayAudio.clip);
        Assert.Contains("phone: showBanner()", Log);
    }

    [Fact]
    public void SummerAndWinterLevelsTakeTheirSetupAndListedSkybox()
    {
        // Each tuple is a level and the skybox index expected for it; the skybox is listed per
        // level, not computed. Levels up to 15 count as summer (season 0) and later levels as
        // winter. For example, level 16 gives season 1, so env[1] is on, env[0] is off,
        // NewTextures[1] is on RoadMaterial[2], snow shows and skyboxes[4] is used.
        foreach ((int level, int skybox) in new[] { (2, 1), (3, 2), (15, 1), (16, 4), (17, 3), (18, 5) })
        {
            Host.Start();
            Play(level);
            int season = level <= 15 ? 0 : 1;
            Assert.Same(Game.skyboxes[skybox], RenderSettings.skybox);
            Assert.True(Game.env[season].activeSelf);
            Assert.False(Game.env[1 - season].activeSelf);
            Assert.Same(Game.NewTextures[season], Game.RoadMaterial[2].mainTexture);
            Assert.Equal(season == 1, Game.SnowParticles.activeSelf);
        }
    }

    [Fact]
    public void PauseWaitsForTheAdAndResumeGivesPlayBack()
    {
        Play(1);
        // Escape first freezes the truck and audio, shows the loading panel and requests an
        // interstitial ad. The pause panel only appears after the wait of 5.
        Do("key Escape", "wait 0.1");
        Assert.True(Truck.isKinematic);
        Assert.True(AudioListener.pause);
        Assert.True(Game.loadingPanel.activeSelf);
        Assert.False(Game.PausePanel.activeSelf);
        Assert.Contains("phone: showInterstitialAd()", Log);
        Do("wait 5");
        Assert.True(Game.PausePanel.activeSelf);
        Assert.False(Game.loadingPanel.activeSelf);
        // Pausing leaves the time scale near zero, so the check uses a bound instead of an exact
        // value.
        Assert.True(Time.timeScale < 0.001f);
        Do("call GameManager OnClickResume");
        AssertPlaying();
        // After the pause panel has come up again, Escape returns the game to play instead of
        // pausing it a second time.
        Do("call GameManager OnClickPause", "wait 5.1", "key Escape", "wait 0.1");
        AssertPlaying();
    }

    [Fact]
    public void TruckAtTheEndCompletesTheLevel()
    {
        Play(3);
        // The truck is frozen at once. The loading panel shows after 1 second and the complete
        // panel after 5 more.
        Do("enter EndTrigger Player");
        Assert.True(Truck.isKinematic);
        Do("wait 1");
        Assert.True(Game.loadingPanel.activeSelf);
        Assert.False(Game.levelCompletePanel.activeSelf);
        Do("wait 5");
        Assert.True(Game.levelCompletePanel.activeSelf);
        Assert.False(Game.GamePlayPanel.activeSelf);
        Assert.True(Time.timeScale < 0.001f);
        // Completing level 3 saves it as progress and adds 500 to the cash.
        Assert.Equal(3, PlayerPrefs.GetInt("levels"));
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
    }

    [Fact]
    public void ProgressIsSavedForTheCurrentModeAndOnlyRaised()
    {
        // Stored progress of 5 is higher than the level being completed, so the first completion
        // must leave "levels" at 5.
        PlayerPrefs.SetInt("levels", 5);
        Play(2);
        Do("call GameManager OnclickComplete");
        Assert.Equal(5, PlayerPrefs.GetInt("levels"));
        Assert.Equal(15, PlayerPrefs.GetInt("levels2"));
        // Switching the saved mode to 2 makes the next completion write "levels2" instead. Two
        // completions add 500 each, for a total of 1000.
        PlayerPrefs.SetInt("mode", 2);
        LevelSelectionDemo.instance.CurrentLevel = 17;
        Do("call GameManager OnclickComplete");
        Assert.Equal(5, PlayerPrefs.GetInt("levels"));
        Assert.Equal(17, PlayerPrefs.GetInt("levels2"));
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalCash"));
    }

    [Fact]
    public void FailedAndTimeUpPanelsShowAfterTheAd()
    {
        Play(1);
        // Escape is pressed during the failed-panel delay. After 5 seconds in all, the failed
        // panel shows and the pause panel never opens.
        Do("call GameManager showLevelFailed", "wait 1", "key Escape", "wait 4");
        Assert.True(Game.levelFailedPanel.activeSelf);
        Assert.False(Game.loadingPanel.activeSelf);
        Do("wait 5");
        Assert.True(Game.levelFailedPanel.activeSelf);
        Assert.False(Game.PausePanel.activeSelf);
        Do("call GameManager LevelFailedOnTimeEnd", "wait 5");
        Assert.True(Game.levelFailedPanelForTimeEnd.activeSelf);
    }

    [Fact]
    public void FailedPanelsStayHiddenWhileAMessageShows()
    {
        Play(1);
        // While any one of these messages is active, neither failed panel may appear. Each message
        // is hidden again so the next round tests one message at a time.
        foreach (GameObject message in new[] { Game.Truckunloading, Game.LoadingText, Game.LoadingText1 })
        {
            message.SetActive(true);
            Do("call GameManager showLevelFailed", "call GameManager LevelFailedOnTimeEnd", "wait 5");
            Assert.False(Game.levelFailedPanel.activeSelf);
            Assert.False(Game.levelFailedPanelForTimeEnd.activeSelf);
            message.SetActive(false);
        }
    }

    [Fact]
    public void RespawnPutsTheTruckAtTheLastCheckpointPassed()
    {
        Play(2);
        Vector3 start = Game.Player.position;
        // Before any checkpoint is passed, respawn returns the truck to its starting position.
        Do("call GameManager Respawnplayer");
        Assert.Equal(start, Game.Player.position);
        Do("enter Checkpoint Player", "call GameManager showLevelFailed", "wait 5");
        Game.Player.position = new Vector3(1f, 2f, 3f);
        // After the Checkpoint trigger, respawn uses the pose of the object named Checkpoint2. It
        // restores normal time and disables the failed panel's first button. The panel hides after
        // 1 second and the button is enabled again 4 seconds later.
        Do("call GameManager Respawnplayer");
        Transform point = Named("Checkpoint2").transform;
        Assert.Equal(point.position, Game.Player.position);
        Assert.Equal(point.localEulerAngles, Game.Player.localEulerAngles);
        Assert.Equal(1f, Time.timeScale);
        Button first = Game.levelFailedPanel.transform.GetChild(0).GetComponent<Button>();
        Assert.False(first.interactable);
        Assert.True(Game.levelFailedPanel.activeSelf);
        Do("wait 1");
        Assert.False(Game.levelFailedPanel.activeSelf);
        Assert.True(Game.GamePlayPanel.activeSelf);
        Do("wait 4");
        Assert.True(first.interactable);
    }

    [Fact]
    public void HomeLoadsTheMainMenu()
    {
        Play(1);
        Do("call GameManager OnClickHome");
        Assert.True(Game.loadingPanel.activeSelf);
        Do("wait 4");
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.True(MenuManager.instance.MenuPanel.activeSelf);
    }

    [Fact]
    public void NextPlaysTheFollowingLevelOrReturnsToLevelSelection()
    {
        Play(4);
        // From level 4, Next stays in the GamePlay scene and shows level 5's data, child 4.
        Do("call GameManager OnClickNext", "wait 0.1");
        Assert.Equal("GamePlay", Engine.Scene);
        Assert.Equal(5, LevelSelectionDemo.instance.CurrentLevel);
        Assert.True(Game.LevelsData.transform.GetChild(4).gameObject.activeSelf);
        Host.Start();
        // Level 15 is the last summer level here. Next goes back to the main menu's level
        // selection and resets "isLevelSelection" to 0.
        Play(15);
        Do("call GameManager OnClickNext", "wait 0.1");
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.True(MenuManager.instance.LevelSelectionPanel.activeSelf);
        Assert.False(MenuManager.instance.MenuPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("isLevelSelection"));
    }

    [Fact]
    public void RestartPlaysTheSameLevelFromItsStart()
    {
        Play(6);
        Vector3 start = Game.Player.position;
        // The truck is moved away so the assertion can show that restart puts it back at the
        // level's start position.
        Game.Player.position = new Vector3(7f, 0f, 7f);
        Do("call GameManager OnClickRestart", "wait 0.1");
        Assert.Equal(6, LevelSelectionDemo.instance.CurrentLevel);
        Assert.Equal(start, Game.Player.position);
    }

    [Fact]
    public void PanelsOpenAndClose()
    {
        Play(1);
        Do("call GameManager OnClickControl");
        Assert.True(Game.controlPanel.activeSelf);
        Assert.False(Game.GamePlayPanel.activeSelf);
        // The control panel slows time to exactly 0.001 rather than stopping it.
        Assert.Equal(0.001f, Time.timeScale);
        Do("call GameManager ShowLevelDescription");
        Assert.True(Game.levelDescriptionPanel.activeSelf);
        Do("call GameManager watchVideo");
        Assert.True(Game.WatchVideoPanel.activeSelf);
        Assert.False(Game.levelDescriptionPanel.activeSelf);
        Game.RateUsPannel.SetActive(true);
        Do("call GameManager OnclickLatter");
        Assert.False(Game.RateUsPannel.activeSelf);
        Assert.True(Game.GamePlayPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Game.LoadingText.SetActive(true);
        Do("call GameManager watchVideo", "call GameManager OnClickOK");
        Assert.False(Game.LoadingText.activeSelf);
        Assert.True(Game.GamePlayPanel.activeSelf);
        Do("call GameManager OnClickRateUs");
        // The rate link is built from a fixed market prefix plus Application.identifier.
        Assert.Contains("OpenURL market://details?id=" + Application.identifier, Log);
    }

    [Fact]
    public void RewardVideoPaysAndUnpaidPurchasesUnlockNothing()
    {
        Play(1);
        Do("call GameManager RewardForWatchVideo");
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
        // Purchase requests are logged and then fail. Even after a restart, nothing is unlocked:
        // the saved flags stay empty and both purchase objects stay shown.
        Do("call GameManager UnLockAllLevels", "call GameManager UnlockAllTrucks", "call GameManager OnClickRestart", "wait 0.1");
        Assert.Contains("phone: pay(All Levels", Log);
        Assert.Contains("phone: pay(All Trucks", Log);
        Assert.Contains("WD_LOG_payFailed", Log);
        Assert.Equal("", PlayerPrefs.GetString("AllLevels"));
        Assert.Equal("", PlayerPrefs.GetString("alltrucks"));
        Assert.True(Named("AllLevels").activeSelf);
        Assert.True(Named("alltrucks").activeSelf);
    }

    [Fact]
    public void LevelButtonsFollowSavedProgressAndLoadTheirLevel()
    {
        // With "levels" at 3, button 3 is the last usable one. It has no right neighbour, and
        // button 0's down link goes to the back button.
        PlayerPrefs.SetInt("levels", 3);
        PlayerPrefs.SetInt("levels2", 16);
        // The short wait comes before any level button is read.
        Do("wait 0.1");
        LevelSelectionDemo menu = LevelSelectionDemo.instance;
        Assert.True(LevelButton(menu.levelspanel, 3).interactable);
        Assert.False(LevelButton(menu.levelspanel, 4).interactable);
        Assert.Same(LevelButton(menu.levelspanel, 2), LevelButton(menu.levelspanel, 3).navigation.selectOnLeft);
        Assert.Null(LevelButton(menu.levelspanel, 3).navigation.selectOnRight);
        Assert.Same(menu.LevelBackToMode.GetComponent<Button>(), LevelButton(menu.levelspanel, 0).navigation.selectOnDown);
        Assert.False(LevelButton(menu.levelspanel2, 14).interactable);
        Assert.True(LevelButton(menu.levelspanel2, 16).interactable);
        Assert.False(LevelButton(menu.levelspanel2, 17).interactable);
        Do("call LevelSelectionDemo OnClickFirstMode");
        Assert.True(menu.firstMode.activeSelf);
        Assert.False(menu.ModeSlection.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("mode"));
        // Choosing the first mode points the back button's up link at that mode's first level
        // button.
        Assert.Same(menu.mode1_level_1.GetComponent<Button>(), menu.LevelBackToMode.GetComponent<Button>().navigation.selectOnUp);
        Do("call LevelSelectionDemo OnClickLevel 3", "wait 0.1");
        Assert.Equal("GamePlay", Engine.Scene);
        Assert.Equal(3, LevelSelectionDemo.instance.CurrentLevel);
        Assert.True(Game.LevelsData.transform.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void WinterModeOpensFromProgressFourteenOrItsSavedFlag()
    {
        // Cases as (levels, lockwinter, open): progress 13 keeps winter locked, 14 and 15 open it,
        // and the "FalsButton" flag opens it even at 0. An open mode saves mode 2; a locked one
        // leaves 0.
        foreach ((int levels, string flag, bool open) in new[] { (13, "", false), (14, "", true), (15, "", true), (0, "FalsButton", true) })
        {
            Host.Start();
            PlayerPrefs.SetInt("levels", levels);
            PlayerPrefs.SetString("lockwinter", flag);
            Do("wait 0.1", "call LevelSelectionDemo OnClickSecondMode");
            LevelSelectionDemo menu = LevelSelectionDemo.instance;
            Assert.Equal(open, menu.WinterMode.GetComponent<Button>().interactable);
            Assert.Equal(!open, menu.winterLock.activeSelf);
            Assert.Equal(open, menu.SecondMode.activeSelf);
            Assert.Equal(open ? 2 : 0, PlayerPrefs.GetInt("mode"));
        }
        // The last case opens winter mode, so the back button's up link points at that mode's
        // level 2 button.
        Assert.Same(LevelSelectionDemo.instance.mode2_level_2.GetComponent<Button>(), LevelSelectionDemo.instance.LevelBackToMode.GetComponent<Button>().navigation.selectOnUp);
    }

    [Fact]
    public void MenuBackButtonsReturnToTheirPanels()
    {
        LevelSelectionDemo menu = LevelSelectionDemo.instance;
        GameObject menuPanel = MenuManager.instance.MenuPanel;
        menuPanel.SetActive(false);
        MenuManager.instance.LevelSelectionPanel.SetActive(true);
        // Going back from level selection shows the menu panel again and requests a native banner.
        Do("call LevelSelectionDemo onClickBack");
        Assert.True(menuPanel.activeSelf);
        Assert.False(MenuManager.instance.LevelSelectionPanel.activeSelf);
        Assert.Contains("phone: showNativeBanner()", Log);
        Do("call LevelSelectionDemo OnClickFirstMode", "call LevelSelectionDemo OnClickLevelsBack");
        Assert.True(menu.ModeSlection.activeSelf);
        Assert.False(menu.firstMode.activeSelf);
        Assert.False(menu.levelsButton.activeSelf);
        menuPanel.SetActive(false);
        menu.LoadingPanel.SetActive(true);
        Do("call LevelSelectionDemo OnClickBackMode");
        Assert.True(menuPanel.activeSelf);
        Assert.False(menu.LoadingPanel.activeSelf);
        menu.ModeSlection.SetActive(false);
        menu.LoadingPanel1.SetActive(true);
        Do("call LevelSelectionDemo OnclickBackLevels");
        Assert.True(menu.ModeSlection.activeSelf);
        Assert.False(menu.LoadingPanel1.activeSelf);
    }

    [Fact]
    public void SdkRequestsAndCallbacksReachTheirSides()
    {
        // After 5.1 seconds of running, the verification and role-info requests have reached the
        // platform log.
        Do("wait 5.1");
        Assert.Contains("phone: verified()", Log);
        Assert.Contains("phone: sendInfo({\"roleId\":\"default\"", Log);
        // Every AdType is requested once without a count and once with 7. Each native call must
        // then appear both as "name()" and as "name(7)".
        foreach (AdType type in Enum.GetValues<AdType>())
        {
            SDKManager.GetInstance().RequestAd(type);
            SDKManager.GetInstance().RequestAds(type, 7);
        }
        foreach (string native in new[] { "showBanner", "closeBanner", "showNativeBanner", "closeNativeBanner", "showInterstitialAd",
            "showRewardVideo", "showMultipleNativeInterstitialAd", "showNativeInterstitialAd" })
        {
            Assert.Contains("phone: " + native + "()", Log);
            Assert.Contains("phone: " + native + "(7)", Log);
        }
        Assert.Contains("phone: showSplashAd()", Log);
        GameObject sdk = GameObject.Find("SDKManager");
        // Callbacks arrive as JSON strings through SendMessage, which calls the method on each
        // component whatever its access.
        sdk.SendMessage("paySuccess", "{\"param\":3,\"msg\":\"paid\"}");
        sdk.SendMessage("payCancel", "{\"msg\":\"cancelled\"}");
        sdk.SendMessage("onLogin", "{\"code\":\"CODE_LOGIN_SUCCESS\",\"msg\":\"in\"}");
        sdk.SendMessage("onSendInfo", "{\"code\":\"CODE_SEND_INFO_FAILED\",\"msg\":\"sent\"}");
        sdk.SendMessage("onVerified", "{\"code\":\"CODE_VERIFIED_SUCCESS_16_TO_18\",\"msg\":\"age\"}");
        // payCancel sends no "param", and "WD :0" is among the expected lines.
        foreach (string line in new[] { "WD :3", "WD :paid", "WD :0", "WD :cancelled", "WD :CODE_LOGIN_SUCCESS", "WD :sent", "WD :CODE_VERIFIED_SUCCESS_16_TO_18" })
        {
            // The newline is appended so that each expected text must match a whole logged line;
            // for example, "WD :3" would not match a longer "WD :30".
            Assert.Contains(line + Environment.NewLine, Log);
        }
        Do("call SDKManager JumpCool", "call SDKManager Quit_Unity");
        Assert.Contains("phone: jump(3)", Log);
        Assert.Contains("phone: onQuitGame()", Log);
    }

    [Fact]
    public void MalformedPayCallbackThrows()
    {
        // SendMessage invokes with DoNotWrapExceptions, so the parse error from the handler
        // reaches the caller as itself, not wrapped in a reflection exception.
        Assert.ThrowsAny<Exception>(() => GameObject.Find("SDKManager").SendMessage("payFailed", "not json"));
    }

    [Fact]
    public void OneSdkManagerIsKeptAcrossSceneLoads()
    {
        // Object.DontDestroyOnLoad marks the manager as kept. After going to the main menu, the
        // same instance must be found, and exactly one object may carry its name.
        SDKManager first = Object.FindObjectOfType<SDKManager>();
        Play(1);
        Do("call GameManager OnClickHome", "wait 4");
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.Same(first, Object.FindObjectOfType<SDKManager>());
        Assert.Single(Engine.Objects, o => o.name == "SDKManager");
    }

    [Fact]
    public void TrafficWaitsInTheZoneAndItsRollIsFlattened()
    {
        Play(1);
        Transform car = Named("TrafficTruck").transform;
        WheelRotation[] wheels = car.GetComponentsInChildren<WheelRotation>();
        // Inside the trigger zone, a "trafic"-tagged car holds its position and wheel spin with
        // every WheelRotation disabled. Leaving the zone lets it move on in +z with its wheels
        // turning again.
        Do("wait 0.5", "enter ForTrigger trafic");
        Vector3 stopped = car.position;
        float spin = wheels[0].transform.localEulerAngles.x;
        Do("wait 1");
        Assert.Equal(stopped, car.position);
        Assert.Equal(spin, wheels[0].transform.localEulerAngles.x);
        Assert.All(wheels, w => Assert.False(w.enabled));
        Do("exit ForTrigger trafic", "wait 0.5");
        Assert.True(car.position.z > stopped.z);
        Assert.True(wheels[0].transform.localEulerAngles.x > spin);
        Assert.All(wheels, w => Assert.True(w.enabled));
        // Leaving the trigger with the "stopz" tag turns SignalParent to a 45 degree yaw.
        Do("exit ForTrigger stopz");
        Assert.Equal(new Vector3(0f, 45f, 0f), Named("SignalParent").transform.localEulerAngles);
        Do("enter ForStopZRotation trafic");
        Assert.Equal(new Vector3(8f, 90f, 0f), car.localEulerAngles);
        // A 20 degree roll is set by hand, and leaving the ForStopZRotation trigger must restore
        // the car's rotation to (8, 90, 0).
        car.localEulerAngles = new Vector3(0f, 0f, 20f);
        Do("exit ForStopZRotation trafic");
        Assert.Equal(new Vector3(8f, 90f, 0f), car.localEulerAngles);
    }

    [Fact]
    public void DestroyScriptObjectGoesThreeSecondsAfterTheTruck()
    {
        Play(1);
        GameObject barrier = Named("DestroyScript");
        // A "trafic" tag does not set the timer off; only the Player does. Afterwards the barrier
        // is still there at 2.9 seconds and gone at 3.
        Do("enter DestroyScript trafic", "wait 3");
        Assert.True(barrier);
        Do("enter DestroyScript Player", "wait 2.9");
        Assert.True(barrier);
        Do("wait 0.1");
        // The implicit bool of Object turns false once the object is destroyed, so the same
        // reference can be checked before and after.
        Assert.False(barrier);
    }

    [Fact]
    public void DragOrbitsTheCameraOnlyWhileEnabled()
    {
        Play(1);
        Do("wait 0.1");
        Transform cam = Named("Camera-4-Orbit").transform;
        CameraMove orbit = cam.GetComponent<CameraMove>();
        // DragCamera holds the same CameraMove as the camera object, and enabling or disabling
        // drag toggles that component.
        Assert.Same(orbit, cam.GetComponent<DragCamera>().cm);
        float Distance() => (cam.position - Game.Player.position).magnitude;
        Vector3 before = cam.position;
        float distance = Distance();
        // Dragging has no effect until EnableDrag is called with 1.
        Do("drag 30", "wait 0.1");
        Assert.Equal(before, cam.position);
        Do("call DragCamera EnableDrag 1", "drag 30", "wait 0.1");
        Assert.NotEqual(before, cam.position);
        // The drag orbits the camera around the truck, so its distance must stay the same to 3
        // decimals.
        Assert.Equal(distance, Distance(), 3);
        Vector3 turned = cam.position;
        // EnableDrag with 0 stops dragging again, while EnableDrag with no argument only
        // re-enables the orbit component.
        Do("call DragCamera EnableDrag 0", "drag 30", "wait 0.1");
        Assert.Equal(turned, cam.position);
        Do("call DragCamera DisableDrag");
        Assert.False(orbit.enabled);
        Do("call DragCamera EnableDrag");
        Assert.True(orbit.enabled);
    }
}
