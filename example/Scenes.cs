/*
 * Builds each scene's objects in code when Engine loads that scene, creating named, tagged and
 * parented objects with Make and filling the scripts' public fields. Objects are named after the
 * fields or tags they serve, so the host's show, call and enter commands can reach them by name or
 * tag. An object created inactive gets no Start or Update for its behaviours until it and its
 * parents are active.
 */
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes as the editor's scene files would: the objects, their components
/// and the public fields wired. Each object is named after the field that holds it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The tag is set before activation and the parent after it; an active child of an inactive
    /// parent is still inactive in the hierarchy, and a null parent leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.SetActive(active);
        go.transform.SetParent(parent?.transform);
        return go;
    }

    /// <summary>
    /// Every object made with this overload also gets a Collider, so the host's enter and exit
    /// commands have one to pass to a trigger handler.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null, string tag = "Untagged") where T : Component
    {
        GameObject go = Make(name, parent, true, tag);
        go.AddComponent<Collider>();
        return go.AddComponent<T>();
    }

    static T[] Assets<T>(string name, int count) where T : Object, new()
    {
        // Plain assets named by index: Assets<Material>("skybox", 6) gives skybox0 to skybox5,
        // which is how the state command names the current skybox.
        return Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();
    }

    /// <summary>
    /// Level buttons, not interactable: child i opens level i + 1.
    /// </summary>
    static GameObject Levels(string name, GameObject parent, int count)
    {
        GameObject panel = Make(name, parent);
        for (int i = 0; i < count; i++)
        {
            // Buttons are numbered from 1: with count 16 the children are levelspanel_level1 to
            // levelspanel_level16, at indexes 0 to 15, all non-interactable.
            Make(name + "_level" + (i + 1), panel).AddComponent<Button>().interactable = false;
        }
        return panel;
    }

    public static void MainMenu()
    {
        // SDKManager gets an object of its own because replies from the phone side are sent to an
        // object found by that exact name.
        Make("SDKManager").AddComponent<SDKManager>();
        GameObject menu = Make("MenuManager");
        // Both scripts share one object, so a message sent to that object reaches both of them.
        MenuManager mm = menu.AddComponent<MenuManager>();
        LevelSelectionDemo ls = menu.AddComponent<LevelSelectionDemo>();
        mm.MenuPanel = Make("MenuPanel");
        // The level-selection panel starts hidden; MenuManager.Start shows it in place of
        // MenuPanel when the isLevelSelection pref is 1.
        GameObject panel = mm.LevelSelectionPanel = Make("LevelSelectionPanel", null, false);
        mm.ShopPanel = Make("ShopPanel", null, false);
        Make("Truck1Button", mm.ShopPanel).AddComponent<Button>();
        Make("Truck2Button", mm.ShopPanel).AddComponent<Button>();
        ls.MenuPalyBtn = Make("MenuPalyBtn", mm.MenuPanel);
        ls.ModeSlection = Make("ModeSlection", panel);
        ls.firstMode = Make("firstMode", panel, false);
        // The first mode gets 16 level buttons and the second mode gets 31, each under an inactive
        // mode object.
        ls.levelspanel = Levels("levelspanel", ls.firstMode, 16);
        ls.SecondMode = Make("SecondMode", panel, false);
        ls.levelspanel2 = Levels("levelspanel2", ls.SecondMode, 31);
        ls.levelsButton = Make("levelsButton", panel, false);
        ls.LoadingPanel = Make("LoadingPanel", panel, false);
        ls.LoadingPanel1 = Make("LoadingPanel1", panel, false);
        ls.WinterMode = Make("WinterMode", panel);
        // The winter mode button also starts non-interactable, with winterLock as its child.
        ls.WinterMode.AddComponent<Button>().interactable = false;
        ls.winterLock = Make("winterLock", ls.WinterMode);
        ls.AllLevelsButton = Make("AllLevelsButton", panel);
        ls.firstModelLevel = Make("firstModelLevel", panel);
        ls.LevelBackToMode = Make("LevelBackToMode", panel);
        ls.LevelBackToMode.AddComponent<Button>();
        // Index 0 is the first level button; it is renamed after its field so that show can find
        // it.
        ls.mode1_level_1 = ls.levelspanel.transform.GetChild(0).gameObject;
        ls.mode1_level_1.name = "mode1_level_1";
        // Index 15 is the sixteenth button of the second mode, made as levelspanel2_level16 and
        // renamed to mode2_level_2 after its field.
        ls.mode2_level_2 = ls.levelspanel2.transform.GetChild(15).gameObject;
        ls.mode2_level_2.name = "mode2_level_2";
    }

    public static void GamePlay()
    {
        GameManager gm = Make("GameManager").AddComponent<GameManager>();
        Make("StoreManager").AddComponent<StoreManager>();
        gm.GamePlayPanel = Make("GamePlayPanel");
        foreach (string field in new[] { "PausePanel", "WatchVideoPanel", "levelDescriptionPanel", "levelCompletePanel", "levelFailedPanel",
            "levelFailedPanelForTimeEnd", "loadingPanel", "controlPanel", "LoadingText", "LoadingText1", "Truckunloading", "RateUsPannel",
            "SnowParticles", "RainSound", "RainParticles" })
        {
            // Each listed name must be a public GameObject field of GameManager and is filled with
            // an inactive root object of the same name; any other name makes GetField return null,
            // and SetValue then throws.
            typeof(GameManager).GetField(field).SetValue(gm, Make(field, null, false));
        }
        Make("levelFailedButton", gm.levelFailedPanel).AddComponent<Button>();
        foreach (string tag in new[] { "AllLevels", "lockwinter", "alltrucks" })
        {
            // Each button's tag equals its name, so FindGameObjectWithTag with that name finds the
            // button under GamePlayPanel.
            Make(tag, gm.GamePlayPanel, true, tag).AddComponent<Button>();
        }

        gm.LevelsData = Make("LevelsData");
        gm.playerpositions = Make("playerpositions");
        gm.RespawnPoints = Make("RespawnPoints");
        // For level i from 1 to 30: an inactive LevelData i, a start at z = 100·i turned 3·i
        // degrees, and Checkpoint i at (10, 0, 100·i + 50) facing 90 degrees; level 2 starts at
        // (0, 0, 200) with yaw 6 and respawns at (10, 0, 250).
        for (int i = 1; i <= 30; i++)
        {
            Make("LevelData" + i, gm.LevelsData, false);
            Transform start = Make("PlayerPosition" + i, gm.playerpositions).transform;
            start.position = new Vector3(0f, 0f, 100f * i);
            start.localEulerAngles = new Vector3(0f, 3f * i, 0f);
            // The checkpoint's RespawnPoint parent starts inactive, so the checkpoint is inactive
            // in the hierarchy until that parent is turned on.
            Transform point = Make<Checkpoint>("Checkpoint" + i, Make("RespawnPoint" + i, gm.RespawnPoints, false)).transform;
            point.position = new Vector3(10f, 0f, 100f * i + 50f);
            point.localEulerAngles = new Vector3(0f, 90f, 0f);
        }
        gm.PlayerCars = Make("PlayerCars");
        for (int i = 1; i <= 2; i++)
        {
            // Truck1 and Truck2 are tagged Player, the tag Checkpoint.OnTriggerEnter checks, and
            // get a Rigidbody and a Collider; both start inactive.
            Make<Rigidbody>("Truck" + i, gm.PlayerCars, "Player").gameObject.SetActive(false);
        }

        // These counts fix the valid indexes: three road materials, two textures, six skyboxes and
        // three music clips.
        gm.env = new[] { Make("env0", null, false), Make("env1", null, false) };
        gm.RoadMaterial = Assets<Material>("RoadMaterial", 3);
        gm.NewTextures = Assets<Texture>("NewTextures", 2);
        gm.skyboxes = Assets<Material>("skybox", 6);
        gm.MusicGroup = Assets<AudioClip>("MusicGroup", 3);
        // This is the only AudioSource these scenes create, so the state command's music value
        // reads its clip.
        gm.PlayAudio = Make("PlayAudio").AddComponent<AudioSource>();

        Make<EndTrigger>("EndTrigger");
        // The traffic truck is tagged trafic and loops over a two-point path from the origin to z
        // = 200, starting with a 20-degree roll.
        splineMove traffic = Make<splineMove>("TrafficTruck", null, "trafic");
        traffic.path = new[] { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 200f) };
        traffic.transform.localEulerAngles = new Vector3(0f, 0f, 20f);
        for (int i = 1; i <= 4; i++)
        {
            // Four wheel children, each turned every frame by WheelRotation.
            Make("Wheel" + i, traffic.gameObject).AddComponent<WheelRotation>();
        }
        GameObject signal = Make("SignalParent");
        signal.transform.localEulerAngles = new Vector3(0f, 45f, 15f);
        // ForTrigger keeps zero local angles under a parent turned (0, 45, 15).
        Make<ForTrigger>("ForTrigger", signal);
        GameObject slope = Make("SlopeParent");
        slope.transform.localEulerAngles = new Vector3(8f, 0f, 0f);
        Make<ForStopZRotation>("ForStopZRotation", slope).transform.localEulerAngles = new Vector3(0f, 90f, 0f);
        // StopZ is made with the plain overload, so it gets its Collider by hand; it carries the
        // tag stopz.
        Make("StopZ", null, true, "stopz").AddComponent<Collider>();
        Make<DestroyScript>("DestroyScript");

        CameraMove orbit = Make("Camera-4-Orbit").AddComponent<CameraMove>();
        // The camera's target is Truck1's transform, and it stays the target even while that truck
        // is inactive.
        orbit.target = gm.PlayerCars.transform.GetChild(0);
        // From (0, 5, 90) with Truck1 at the origin, one frame with canDrag set and a drag of 30
        // turns the camera 30 × 3 = 90 degrees about the vertical line through the target, to (90,
        // 5, 0).
        orbit.transform.position = new Vector3(0f, 5f, 90f);
        orbit.gameObject.AddComponent<DragCamera>();
    }
}
