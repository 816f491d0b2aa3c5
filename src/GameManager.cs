/*
 * Runs one level of the gameplay scene, with the level number taken from
 * `LevelSelectionDemo.instance.CurrentLevel`. On start it activates that level's respawn point,
 * level data, the selected truck and the environment, places the player at the level's start
 * marker, and requests a banner ad. Pause, complete, failed and time-up share one pattern:
 * gameplay is stopped, the loading panel is shown, and delayed `Invoke` calls later switch to the
 * target panel and drop the time scale to a near-zero value. `SetActivePanel` switches the main
 * panels and keeps the `isGamePlay` and `isPause` flags that the Escape handler in `Update` reads.
 * Progress and cash are stored in PlayerPrefs, and progress is keyed by the mode chosen on the
 * level selection screen.
 */
using SWS;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using static UnityEngine.UI.CanvasScaler;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in `Awake`, so other scripts such as `EndTrigger` can reach this manager during their
    /// own callbacks.
    /// </summary>
    [HideInInspector]
    public static GameManager instance;
    [Header("Game Manager")]
    public GameObject GamePlayPanel;
    public GameObject PausePanel;
    public GameObject WatchVideoPanel;
    public GameObject levelDescriptionPanel;
    public GameObject levelCompletePanel;
    public GameObject levelFailedPanel;
    public GameObject levelFailedPanelForTimeEnd;
    public GameObject loadingPanel;
    public GameObject controlPanel;
    public GameObject LoadingText;
    public GameObject LoadingText1;
    public GameObject Truckunloading;
    public GameObject RateUsPannel;
    /// <summary>
    /// Holds one child per level. Level n uses child n - 1.
    /// </summary>
    public GameObject LevelsData;
    /// <summary>
    /// Holds one start transform per level, indexed like `LevelsData`.
    /// </summary>
    public GameObject playerpositions;

    public Transform Player;
    /// <summary>
    /// Holds one child per truck, chosen by the "SelectedPlayer" PlayerPrefs index.
    /// </summary>
    public GameObject PlayerCars;
    public GameObject[] truckColors;
    /// <summary>
    /// Index 0 is the environment for levels 1 to 15, and index 1 is the one for level 16 and up.
    /// </summary>
    public GameObject[] env;

  
    public Material[] RoadMaterial;
    public Texture[] NewTextures;
    /// <summary>
    /// Indices 0 to 2 are used by levels 1 to 15, and indices 3 to 5 by levels 16 and up.
    /// </summary>
    public Material[] skyboxes;
    
    public Sprite[] EngineOnOff;
    public Button EngineButton;

    private bool isGamePlay;
    private bool isPause;
    private bool isLevelDescription;
    private bool isLevelComplete;
    private bool islevelFailed;
    private bool isLoading;
    public AudioClip[] MusicGroup;
    public AudioSource PlayAudio;
    [Header("Rain Levels Things")]
    public GameObject RainSound;
    public GameObject RainParticles;
    public GameObject SnowParticles;
    /// <summary>
    /// A near-zero time scale that the pause, complete, description and video panels use to freeze
    /// play.
    /// </summary>
    private float ZeroTime = 0.000001f;

    [Header("Player Respawn Process")]
    public GameObject RespawnPoints;
    public Quaternion TruckRotation;
    private AsyncOperation ALLOperation;

    [Header("TVObj")]
    public GameObject ResumObj;
    public GameObject FaliObj;
    public GameObject TimeFaliObj;
    public GameObject SuccesObj;


    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        ChangeMusic();
        isGamePlay = true;



        // `OnclickComplete` leaves the time scale at `ZeroTime`, and `OnClickNext` reloads the
        // scene without resetting it. Time scale is global, so it is restored here.
        if (Time.timeScale < 1)
        {
            Time.timeScale = 1;
        }

        // Levels are numbered from 1 and children from 0, so level 1 uses child 0. A level beyond
        // the child count makes `GetChild` throw.
        RespawnPoints.transform.GetChild(LevelSelectionDemo.instance.CurrentLevel - 1).gameObject.SetActive(true);
        // The selected truck is activated before the tag search below, because
        // `FindGameObjectWithTag` returns only active objects.
        PlayerCars.transform.GetChild(PlayerPrefs.GetInt("SelectedPlayer")).gameObject.SetActive(true);
        LevelsData.transform.GetChild(LevelSelectionDemo.instance.CurrentLevel - 1).gameObject.SetActive(true);


      

        if (LevelSelectionDemo.instance.CurrentLevel <= 15)
        {
            env[0].gameObject.SetActive(true);

            RoadMaterial[0].mainTexture = NewTextures[0];
            RoadMaterial[1].mainTexture = NewTextures[0];
            RoadMaterial[2].mainTexture = NewTextures[0];

            RenderSettings.skybox = skyboxes[0];

            // Levels 3, 6, 9, 12 and 15 swap the default sky for `skyboxes[2]`.
            if (LevelSelectionDemo.instance.CurrentLevel == 3 || LevelSelectionDemo.instance.CurrentLevel == 6
                || LevelSelectionDemo.instance.CurrentLevel == 9 || LevelSelectionDemo.instance.CurrentLevel == 12
                || LevelSelectionDemo.instance.CurrentLevel == 15)
            {
                RenderSettings.skybox = skyboxes[2];
             
            }

            // Level 15 is in both lists, so this later assignment leaves it with `skyboxes[1]`.
            if (LevelSelectionDemo.instance.CurrentLevel == 2 ||LevelSelectionDemo.instance.CurrentLevel == 5
                || LevelSelectionDemo.instance.CurrentLevel == 8 || LevelSelectionDemo.instance.CurrentLevel == 13
                || LevelSelectionDemo.instance.CurrentLevel == 15)
            {
                RenderSettings.skybox = skyboxes[1];

            }
        }

        else if (LevelSelectionDemo.instance.CurrentLevel >= 16)
        {
            env[1].gameObject.SetActive(true);
            RoadMaterial[0].mainTexture = NewTextures[1];
            RoadMaterial[1].mainTexture = NewTextures[1];
            RoadMaterial[2].mainTexture = NewTextures[1];

            RenderSettings.skybox = skyboxes[3];

            // Snow is switched on for every level of the second range.
            SnowParticles.SetActive(true);

            // Levels 16, 19, 22 and 26 use `skyboxes[4]`, and 18, 21, 25 and 28 use `skyboxes[5]`.
            // The other levels keep `skyboxes[3]`.
            if (LevelSelectionDemo.instance.CurrentLevel == 16 || LevelSelectionDemo.instance.CurrentLevel == 19
                || LevelSelectionDemo.instance.CurrentLevel == 22 || LevelSelectionDemo.instance.CurrentLevel == 26)
            {
                RenderSettings.skybox = skyboxes[4];
            }

            if (LevelSelectionDemo.instance.CurrentLevel == 18 || LevelSelectionDemo.instance.CurrentLevel == 21
                || LevelSelectionDemo.instance.CurrentLevel == 25 || LevelSelectionDemo.instance.CurrentLevel == 28)
            {
                RenderSettings.skybox = skyboxes[5];
            }
        }

        print("Current level now == " + LevelSelectionDemo.instance.CurrentLevel);
        print("Selected Player  == "+ PlayerPrefs.GetInt("SelectedPlayer"));
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        // The player is moved to the per-level start transform, indexed like `RespawnPoints`.
        Player.transform.position = playerpositions.transform.GetChild(LevelSelectionDemo.instance.CurrentLevel - 1).transform.position;
        Player.transform.rotation = playerpositions.transform.GetChild(LevelSelectionDemo.instance.CurrentLevel - 1).transform.rotation;



        if (LevelSelectionDemo.instance.CurrentLevel != 3 && LevelSelectionDemo.instance.CurrentLevel != 8 &&
            LevelSelectionDemo.instance.CurrentLevel != 13 && LevelSelectionDemo.instance.CurrentLevel != 18 &&
            LevelSelectionDemo.instance.CurrentLevel != 23 && LevelSelectionDemo.instance.CurrentLevel == 28)
        {
        }

        // A stored purchase hides its buy button. For the winter unlock, the marker is the string
        // "FalsButton", the same one `LevelSelectionDemo` checks.
        if (PlayerPrefs.GetString("AllLevels")=="true")
        {
            GameObject.FindGameObjectWithTag("AllLevels").gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetString("lockwinter")=="FalsButton")
        {
            GameObject.FindGameObjectWithTag("lockwinter").gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetString("alltrucks") == "true")
        {
            GameObject.FindGameObjectWithTag("alltrucks").gameObject.SetActive(false);
        }

        SDKManager.GetInstance().RequestAd(AdType.ShowBanner);

    }

    private void Update()
    {
        // During gameplay, Escape opens the pause sequence. From the pause panel or the loading
        // text it returns to gameplay. While a loading or result panel is waiting, both flags are
        // false, so Escape does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isGamePlay)
            {
                showPause();
            }
            else if (isPause || LoadingText.activeSelf)
            {
                LoadingText.SetActive(false);
                showGameplay();
            }
        }




        // The player transform is looked up again each frame.
        Player = GameObject.FindGameObjectWithTag("Player").transform;

        // Once all trucks are bought, the first two shop entries are made non-interactive every
        // frame.
        if (PlayerPrefs.GetString("alltrucks") == "true")
        {
            GameObject.FindGameObjectWithTag("alltrucks").GetComponentInChildren<Button>().interactable = false;

            MenuManager.instance.ShopPanel.transform.GetChild(0).GetComponentInChildren<Button>().interactable = false;
            MenuManager.instance.ShopPanel.transform.GetChild(1).GetComponentInChildren<Button>().interactable = false;
        }

    }

    public void showGameplay()
    {
        print("Banner in gamePlay Call");
        // A "music" value of 0 means audio is on, so only then is the listener unpaused.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            AudioListener.pause = false;
        }

        SetActivePanel(true, false, false, false, false, false, false);//gameplay panel true
        TimeScale(1);

        // This undoes the kinematic freeze set by `showPause` or by `EndTrigger`.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic = false;
       
    }
    
    public void showLoading()
    {
        SetActivePanel(false, false, false, false, false, true,false);

    }

    #region PauseCase
    /// <summary>
    /// The pause panel only appears after the loading panel has been shown for five seconds. During
    /// that time the truck is held kinematic and audio is muted.
    /// </summary>
    public void showPause()
    {
        isGamePlay = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic = true;
        AudioListener.pause = true;

        loadingPanel.SetActive(true);

        // `Invoke` counts scaled time, and the time scale is still normal here, so both delays run
        // as given.
        Invoke("OnclickPause", 5.0f);
        Invoke("pauseAdd", 2.5f);
        SDKManager.GetInstance().RequestAd(AdType.ShowInterstitialAd);
        
    }

    public void pauseAdd()
    {
        print("Pause ad call");
    }

    /// <summary>
    /// Called by `Invoke` from `showPause`. This is the step that shows the pause panel and freezes
    /// time.
    /// </summary>
    public void OnclickPause()
    {
        SetActivePanel(false, true, false, false, false, false, false);//pause floow pannel
        TimeScale(ZeroTime);

        loadingPanel.SetActive(false);
    }

    #endregion

    /// <summary>
    /// The time scale stays normal during the five-second wait, so the delayed `OnclickComplete`
    /// fires on schedule.
    /// </summary>
    public void showlevelComplete()
    {
        isGamePlay = false;
        AudioListener.pause = true; 
        loadingPanel.SetActive(true);
        
        Invoke("CompleteAdd", 2.5f);
        Invoke("OnclickComplete", 5.0f);
    }


    public void CompleteAdd()
    {
        print("complete ad call");
    }
    

    /// <summary>
    /// Called by `Invoke` from `showlevelComplete`. It freezes time, shows the complete panel and
    /// saves progress.
    /// </summary>
    public void OnclickComplete()
    {
        
        TimeScale(ZeroTime);
        loadingPanel.SetActive(false);


        SetActivePanel(false, false, false, true, false, false, false);//which pannel u want to enable

        GamePlayPanel.SetActive(false);

        

        // Progress is the highest level completed in each mode. For example, finishing level 4 in
        // mode 1 with "levels" at 3 stores 4, and replaying level 2 leaves it at 4.
        if (LevelSelectionDemo.instance.CurrentLevel >= PlayerPrefs.GetInt("levels") && PlayerPrefs.GetInt("mode") == 1)
        {
            PlayerPrefs.SetInt("levels", LevelSelectionDemo.instance.CurrentLevel);
        }
        if (LevelSelectionDemo.instance.CurrentLevel >= PlayerPrefs.GetInt("levels2") && PlayerPrefs.GetInt("mode") == 2)
        {
            PlayerPrefs.SetInt("levels2", LevelSelectionDemo.instance.CurrentLevel);
        }

        // Each completion adds 500 cash, including replays of levels already cleared.
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + 500);

    }

    #region FailFunctions

    public void showLevelFailed()
    {
        isGamePlay = false;
        loadingPanel.SetActive(true);
        AudioListener.pause = true;

        Invoke("OnClickFailed",5.0f);
        Invoke("FailedAdd", 2.5f);
    }

    public void FailedAdd()
    {
        print("failed ad call");
    }

    /// <summary>
    /// The failed panel is hidden while the unloading or loading texts are showing. The loading
    /// panel is cleared either way.
    /// </summary>
    public void OnClickFailed()
    {
        loadingPanel.SetActive(false);
        if (!Truckunloading.activeSelf && !LoadingText.activeSelf && !LoadingText1.activeSelf)
        {
            SetActivePanel(false, false, false, false, true, false, false);//which pannel u want to enable
        }

    }

    /// <summary>
    /// Called by `Invoke` from `LevelFailedOnTimeEnd`. It shows the separate time-up panel directly
    /// instead of going through `SetActivePanel`.
    /// </summary>
    public void FailedDueToTime()
    {
        loadingPanel.SetActive(false);
        if (!Truckunloading.activeSelf && !LoadingText.activeSelf && !LoadingText1.activeSelf)
        {
            levelFailedPanelForTimeEnd.SetActive(true);
        }
    }

    public void LevelFailedOnTimeEnd()
    {
        isGamePlay = false;
        loadingPanel.SetActive(true);
        AudioListener.pause = true;

        Invoke("FailedDueToTime", 5.0f);
        Invoke("FailedAdd", 2.5f);
        
    }
    #endregion


    public void ShowLevelDescription()
    {
        SetActivePanel(false, false, true, false, false, false, false);
        TimeScale(ZeroTime);
    }


    public void watchVideo()
    {
        SetActivePanel(false, false, false, false, false, false, true);
        TimeScale(ZeroTime);
    }

    #region ClickToHomeFunction
    public void OnClickHome()
    {


        loadingPanel.SetActive(true);

        // The time scale is reset first so the four-second `Invoke` below is not stretched by a
        // near-zero scale.
        Time.timeScale = 1;

        PausePanel.SetActive(false);

        print("yes clicked on Home ");

        Invoke("LoadinForHome", 4.0f);
    }
    public void LoadinForHome()
    {
        // Loads the scene at build index 1.
        Application.LoadLevel(1);
    }
    #endregion
    /// <summary>
    /// This differs from `OnclickPause`: it runs the whole `showPause` sequence, ad request
    /// included.
    /// </summary>
    public void OnClickPause()
    {
        
        showPause();
    }

    public void OnClickResume()
    {
        showGameplay();//gameplay panel open
     
        if (PlayerPrefs.GetInt("music") == 0)
        {
            AudioListener.pause = false;
        }
    }

    #region NextLevelFunction

    public void OnClickNext()
    {
        if (PlayerPrefs.GetInt("music") == 0)
        {
            AudioListener.pause = false;
        }

        // Levels 15 and 30 end a mode, so play returns to the main menu instead of moving on.
        // "isLevelSelection" is set to 1 for that return.
        if (LevelSelectionDemo.instance.CurrentLevel == 15 || LevelSelectionDemo.instance.CurrentLevel == 30)
        {

            PlayerPrefs.SetInt("isLevelSelection", 1);
            LoadLevelAsync("MainMenu");

            FindObjectOfType<LevelSelectionDemo>().enabled=true;

        }

        else
        {
            levelCompletePanel.SetActive(false);



            loadingPanel.SetActive(true);
            // The level number is raised before the current scene reloads, and the new scene's
            // `Start` then reads it. Whether this value survives the reload depends on
            // `LevelSelectionDemo.instance`.
            LevelSelectionDemo.instance.CurrentLevel = LevelSelectionDemo.instance.CurrentLevel + 1;
            SceneManager.LoadSceneAsync(Application.loadedLevel);

          
        }

    }

    #endregion

    #region restartfunction

    public void OnClickRestart()
    {
        print("Banner in restart Call");
        if (PlayerPrefs.GetInt("music") == 0)
        {
            AudioListener.pause = false;
        }

        // The level reloads with the time scale reset to 1.
        Application.LoadLevel(Application.loadedLevel);
        Time.timeScale = 1;

    }


    #endregion

    public void OnClickRateUs()
    {
        // Opens a store URL built from the application identifier.
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
    
    public void OnclickLatter()
    {
        RateUsPannel.SetActive(false);
        showGameplay();
    }

    public void OnClickOK()
    {
        showGameplay();
        LoadingText.SetActive(false);
        LoadingText1.SetActive(false);

    }

    // Control and helping manual mechanism

    public void OnClickControl() 
    {
        controlPanel.SetActive(true);
        GamePlayPanel.SetActive(false);
        // Play is slowed almost to a stop while the controls panel is open.
        Time.timeScale = 0.001f;
    }

    #region TruerorFalseMechanisum
    /// <summary>
    /// Flags are positional, in this order: gameplay, pause, description, complete, failed,
    /// loading, watch video. Each panel is shown only when its flag is true. Only the gameplay,
    /// pause and description states are mirrored into fields.
    /// </summary>
    private void SetActivePanel(bool isgamply = false, bool ispause = false, bool islevelDescription = false, bool islevelcomplete = false, bool islevelfailed = false, bool isloading = false,bool iswatchvideo = false)
    {
        GamePlayPanel.SetActive(isgamply);
        isGamePlay = isgamply;
        
        PausePanel.SetActive(ispause);
        isPause = ispause;
        
        levelDescriptionPanel.SetActive(islevelDescription);
        isLevelDescription = islevelDescription;
        
        levelCompletePanel.SetActive(islevelcomplete);

        if(islevelcomplete)
        {
            

              

        }

        levelFailedPanel.SetActive(islevelfailed);
        
        loadingPanel.SetActive(isloading);

        WatchVideoPanel.SetActive(iswatchvideo);


    }
    #endregion

    private void TimeScale(float value)
    {
        Time.timeScale = value;
    }
    private void LoadLevelAsync(string LevelName)
    {
        ALLOperation = Application.LoadLevelAsync(LevelName);
    }
    /// <summary>
    /// Advances to the next track at each level start and saves the position under "Index". For
    /// example, with three clips and "Index" at 2: it becomes 3, wraps to 0, and clip 0 plays. If
    /// the stored index is not below the clip count, nothing plays.
    /// </summary>
    public void ChangeMusic()
    {

        bool PlayMusic = false;


        if (!PlayerPrefs.HasKey("Index"))
        {
            PlayerPrefs.SetInt("Index", 0);
        }

        for (int i = 0; i < MusicGroup.Length; i++)
        {
            if (PlayerPrefs.GetInt("Index") == i && PlayMusic == false)
            {
                PlayerPrefs.SetInt("Index", PlayerPrefs.GetInt("Index") + 1);// to play all songs

                if (PlayerPrefs.GetInt("Index") == MusicGroup.Length)
                {
                    PlayerPrefs.SetInt("Index", 0);
                }

                PlayAudio.clip = MusicGroup[PlayerPrefs.GetInt("Index")];
                PlayAudio.Play();
                // This flag stops the loop from matching again after "Index" has been raised.
                PlayMusic = true;

            }

        }
    }
    public void Respawnplayer()
    {
        // The time scale is reset so the one-second and five-second `Invoke` calls below run as
        // given.
        Time.timeScale = 1;
        Invoke("Failfall", 1.0f);
        Checkpoint.Reset();

        if (PlayerPrefs.GetInt("music") == 0)
        {
            AudioListener.pause = false;
        }

        // The failed panel's first button is disabled here and re-enabled five seconds later by
        // `watchVideoTrue`.
        levelFailedPanel.transform.GetChild(0).transform.gameObject.GetComponent<Button>().interactable = false;

        Invoke("watchVideoTrue", 5.0f);
    }

    public void Failfall()
    {
        levelFailedPanel.SetActive(false);
        GamePlayPanel.SetActive(true);
    }
    public void watchVideoTrue()
    {
        levelFailedPanel.transform.GetChild(0).transform.gameObject.GetComponent<Button>().interactable = true;
    }
    /// <summary>
    /// These three methods forward store actions to `StoreManager.instance`.
    /// </summary>
    public void RewardForWatchVideo()
    {
        StoreManager.instance.RewardForWatchVideo2();
    }

    public void UnLockAllLevels()
    {
        StoreManager.instance.UnLockAllLevels();
    }

    public void UnlockAllTrucks()
    {
        StoreManager.instance.UnlockAllTruck();
    }
}
