/*
 * Runs the menu's mode and level selection. It seeds progress keys in PlayerPrefs, unlocks level
 * buttons up to the saved progress of each mode, and wires their keyboard or controller
 * navigation. Choosing a mode stores "mode", which `GameManager` later reads to decide which
 * progress key to raise. Choosing a level stores `CurrentLevel` on the shared instance and hands
 * off to `MenuManager` to load gameplay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionDemo : MonoBehaviour
{
    /// <summary>
    /// `GameManager` reads this instance in the gameplay scene to get the level number.
    /// </summary>
    public static LevelSelectionDemo instance;
    /// <summary>
    /// A 1-based level number. Levels 1 to 15 belong to the first range and 16 and up to the
    /// second.
    /// </summary>
    public int CurrentLevel;


    public GameObject firstMode;
    public GameObject SecondMode;
    public GameObject ModeSlection;
    public GameObject levelsButton;
    public GameObject levelspanel;
    public GameObject levelspanel2;

    public GameObject LoadingPanel;
    public GameObject LoadingPanel1;
    public GameObject WinterMode;
    public GameObject winterLock;
    public GameObject AllLevelsButton;

    [Header("TVobj")]
    public GameObject MenuPalyBtn;
    public GameObject mode1_level_1;
    public GameObject mode2_level_2;
    public GameObject firstModelLevel;
    public GameObject LevelBackToMode;

    /// <summary>
    /// This gates `OnClickSecondMode`, and `Start` sets it once winter is unlocked.
    /// </summary>
    public bool isSecondMode;
    int WhichModel;

    private void Awake()
    {
        instance = this;

       

        // Defaults are written only for missing keys, so saved progress is never overwritten.
        if (!PlayerPrefs.HasKey("CurrentLevel"))
        {
            PlayerPrefs.SetInt("CurrentLevel", 1);
        }
        if (!PlayerPrefs.HasKey("levels"))
        {
            PlayerPrefs.SetInt("levels", 0);
        }
        if (!PlayerPrefs.HasKey("levels2"))
        {
            // The second mode's buttons start at child 15, so a default of 15 unlocks only its
            // first button.
            PlayerPrefs.SetInt("levels2", 15);
        }

    }
    void Start()
    {
        levelStatus();

        if(PlayerPrefs.GetString("lockwinter")=="FalsButton")
        {
            winterLock.SetActive(false);
            WinterMode.GetComponentInChildren<Button>().interactable = true;
            isSecondMode = true;
        }
        // Reaching 14 in "levels" also unlocks winter mode, just like the purchase marker above.
        if (PlayerPrefs.GetInt("levels") >= 14)
        {
            winterLock.SetActive(false);
            WinterMode.GetComponentInChildren<Button>().interactable = true;
            isSecondMode = true;
        }
      
        print("level is   " + PlayerPrefs.GetInt("levels"));
    }

    void Update()
    {
        
    }

    public void onClickBack()
    {
        MenuManager.instance.MenuPanel.SetActive(true);
        MenuManager.instance.LevelSelectionPanel.SetActive(false);

        SDKManager.GetInstance().RequestAd(AdType.ShowNativeBanner);
    }

    public void OnClickNext()
    {
    }

    /// <summary>
    /// Gameplay is loaded through the `MenuManager` on this same object, so both components must
    /// share one object.
    /// </summary>
    public void OnClickLevel(int level)
    {
        
        CurrentLevel = level;
      
        print("CurrentLevel = " + CurrentLevel);
        LoadingPanel.SetActive(true);
        MenuManager.instance.LevelSelectionPanel.SetActive(false);
        GetComponent<MenuManager>().LoadGamePlay();
        Invoke("AddCall2", 2.0f);
    }

    public void AddCall2()
    {
        print("loading add call from main to Gamwplay");
    }


    public void OnClickFirstMode()
    {

        firstMode.SetActive(true);
        ModeSlection.SetActive(false);
        levelsButton.SetActive(true);
        // `GameManager.OnclickComplete` uses this value to choose between the "levels" and
        // "levels2" keys.
        PlayerPrefs.SetInt("mode",1);
        Navigation nav;
        nav = new Navigation();
        // A new `Navigation` replaces the back button's whole navigation. Only its Up link is set,
        // and it points at the mode's first level.
        nav.mode = Navigation.Mode.Explicit;

        nav.selectOnUp = mode1_level_1.GetComponent<Button>();

        LevelBackToMode.GetComponent<Button>().navigation = nav;

       


    }
    public void OnClickSecondMode()
    {
        // When winter is still locked, the click does nothing.
        if(isSecondMode)
        {
            ModeSlection.SetActive(false);
            levelsButton.SetActive(true);
            SecondMode.SetActive(true);
            PlayerPrefs.SetInt("mode", 2);

            Navigation nav;
            nav = new Navigation();
            nav.mode = Navigation.Mode.Explicit;

            nav.selectOnUp = mode2_level_2.GetComponent<Button>();

            LevelBackToMode.GetComponent<Button>().navigation = nav;
        }
     
    }
    public void OnClickLevelsBack()
    {
        ModeSlection.SetActive(true);
        firstMode.SetActive(false);
        SecondMode.SetActive(false);
        levelsButton.SetActive(false);

    }
    public void OnClickBackMode()
    {
        MenuManager.instance.MenuPanel.SetActive(true);

        LoadingPanel.SetActive(false);
    }
    public void OnclickBackLevels()
    {
        ModeSlection.SetActive(true);
        LoadingPanel1.SetActive(false);
    }

    /// <summary>
    /// Enables children 0 through "levels" inclusive and links each to its unlocked neighbours. For
    /// example, with "levels" at 2, children 0, 1 and 2 are enabled. Child 0 has no left link and
    /// child 2 has no right link.
    /// </summary>
    public void levelStatus()
    {
        for (int i = 0 ; i <= PlayerPrefs.GetInt("levels");i++)
        {
            levelspanel.transform.GetChild(i).GetComponent<Button>().interactable = true;

            Navigation nav;
            nav = new Navigation();
            nav.mode = Navigation.Mode.Explicit;

            nav.selectOnLeft = (i - 1 >= 0) ? levelspanel.transform.GetChild(i-1).GetComponent<Button>() : null;

            nav.selectOnRight = (i + 1 <= PlayerPrefs.GetInt("levels") ) ? levelspanel.transform.GetChild(i + 1).GetComponent<Button>() : null;

            // Down on every unlocked level leads to the back-to-mode button.
            nav.selectOnDown = LevelBackToMode.GetComponent<Button>();

            levelspanel.transform.GetChild(i).GetComponent<Button>().navigation = nav;


        }

        // The second panel is indexed from 15, so with "levels2" at 17, children 15 to 17 are
        // enabled and child 15 has no left link.
        for (int i = 15; i <= PlayerPrefs.GetInt("levels2"); i++)
        {
            levelspanel2.transform.GetChild(i).GetComponent<Button>().interactable = true;

            Navigation nav;
            nav = new Navigation();
            nav.mode = Navigation.Mode.Explicit;

            nav.selectOnLeft = (i - 1 >= 15) ? levelspanel2.transform.GetChild(i - 1).GetComponent<Button>() : null;

            nav.selectOnRight = (i + 1 <= PlayerPrefs.GetInt("levels2")) ? levelspanel2.transform.GetChild(i + 1).GetComponent<Button>() : null;

            nav.selectOnDown = LevelBackToMode.GetComponent<Button>();

            levelspanel2.transform.GetChild(i).GetComponent<Button>().navigation = nav;
        }



    }
}
