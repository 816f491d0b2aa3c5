using UnityEngine;

/// <summary>
/// Main menu panels, the load of the gameplay scene and the reward of a completed reward video.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static MenuManager instance;
    public GameObject MenuPanel;
    public GameObject LevelSelectionPanel;
    public GameObject ShopPanel;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // GameManager.OnClickNext sets the flag after a mode's last level, so the menu opens on
        // level selection once.
        if (PlayerPrefs.GetInt("isLevelSelection") == 1)
        {
            MenuPanel.SetActive(false);
            LevelSelectionPanel.SetActive(true);
            PlayerPrefs.SetInt("isLevelSelection", 0);
        }
    }

    public void LoadGamePlay()
    {
        Application.LoadLevelAsync("GamePlay");
    }

    /// <summary>
    /// A completed reward video gives 500 cash, as a cleared level does.
    /// </summary>
    public void GetCoinCallBack()
    {
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + 500);
    }
}
