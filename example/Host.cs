/*
 * Drives the game from standard input. Main resets everything through Start and then hands each
 * line to Run, which reads a command word and its arguments. Run acts on the live scene through
 * Engine, reflection and SendMessage. The key and drag commands only queue input for the next
 * frame, and frames run only when Engine.Step is called, which a wait command does. Any error a
 * command throws is printed, and the loop goes on reading.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The entry point: does the engine's part on the stand-in of stubs/. It registers the two scenes,
/// loads the main menu, then runs the commands typed on standard input, a line each.
/// </summary>
public static class Host
{
    public static void Main()
    {
        // Invariant culture makes float.Parse in the commands and the printed numbers, such as
        // timeScale, use a dot whatever the machine's settings are.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        string line;
        // Reading stops at end of input; a blank line still reaches Run, which ignores it.
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// A fresh start: nothing left of an earlier run, fresh PlayerPrefs, the main menu loaded.
    /// </summary>
    public static void Start()
    {
        // Iterates a snapshot of the list so destroying objects cannot disturb the loop; this also
        // removes objects kept by DontDestroyOnLoad, which a scene load would spare.
        foreach (GameObject go in Engine.Objects.ToArray())
        {
            Object.DestroyImmediate(go);
        }
        // These statics outlive a scene load, so without this reset a second Start would inherit
        // the last run's pause, timeScale, skybox and saved progress.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        AudioListener.pause = false;
        RenderSettings.skybox = null;
        // Scene names must match the ones the scripts pass to Application.LoadLevelAsync, such as
        // GamePlay in MenuManager; loading index 1 builds the main menu at once, but no script's
        // Start runs before the first frame.
        Engine.AddScene(1, "MainMenu", Scenes.MainMenu);
        Engine.AddScene(2, "GamePlay", Scenes.GamePlay);
        Application.LoadLevel(1);
    }

    public static void Run(string line)
    {
        // A blank or all-space line gives an empty array, which the null case ignores.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "call":
                    Component target = Find(words[1]);
                    // Takes the first public method with that name and as many parameters as there
                    // are words after it, so an overload is chosen by argument count alone; a
                    // missing target leaves method null, and Find has already printed why.
                    MethodInfo method = target?.GetType().GetMethods().FirstOrDefault(m => m.Name == words[2] && m.GetParameters().Length == words.Length - 3);
                    if (target != null && method == null)
                    {
                        Console.WriteLine("no method " + words[2] + " on " + words[1]);
                    }
                    if (method == null)
                    {
                        break;
                    }
                    // Every parameter gets the integer of the fourth word converted to its type;
                    // with no parameters nothing is parsed, so "call MenuManager GetCoinCallBack"
                    // needs no extra word.
                    object[] args = method.GetParameters().Select(p => Convert.ChangeType(int.Parse(words[3]), p.ParameterType)).ToArray();
                    // DoNotWrapExceptions lets the script's own exception reach the catch below,
                    // so its type is printed rather than TargetInvocationException.
                    method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                    break;
                case "key":
                    // Enum.Parse is case-sensitive and KeyCode names only Escape; Input.GetKeyDown
                    // sees the press during the next frame only.
                    Engine.Press(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "drag":
                    // Drags add up until the next frame, where Input.GetAxis("Mouse X") returns
                    // their sum for that one frame.
                    Engine.Drag(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "enter":
                case "exit":
                    Component zone = Find(words[1]);
                    // Only an active tagged object is found; the zone receives that object's
                    // Collider, which every object made through Scenes.Make<T> has.
                    GameObject other = GameObject.FindGameObjectWithTag(words[2]);
                    if (zone != null && other == null)
                    {
                        Console.WriteLine("no active object tagged " + words[2]);
                    }
                    if (zone == null || other == null)
                    {
                        break;
                    }
                    zone.gameObject.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>());
                    break;
                case "wait":
                    // Runs round(seconds × 10) frames, at least one: "wait 2" runs 20 frames,
                    // "wait 0" still runs one, and "wait 0.25" runs 2 because Math.Round rounds
                    // halves to even.
                    Engine.Step(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    // Takes everything after "show " in the raw line, so an object name that
                    // contains spaces survives the split.
                    Show(line.Substring(line.IndexOf("show") + 5).Trim());
                    break;
                case "state":
                    // music is the clip name of whichever AudioSource FindObjectOfType returns and
                    // is blank when there is none; the prefs follow in ordinal key order.
                    Console.WriteLine("scene=" + Engine.Scene + " timeScale=" + Time.timeScale + " audioPaused=" + AudioListener.pause
                        + " skybox=" + RenderSettings.skybox?.name + " music=" + Object.FindObjectOfType<AudioSource>()?.clip?.name);
                    foreach (var pref in Engine.Prefs)
                    {
                        Console.WriteLine(pref.Key + "=" + pref.Value);
                    }
                    break;
                default:
                    Console.WriteLine("unknown command " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            // Any failure, such as a missing word (IndexOutOfRangeException) or a bad number
            // (FormatException), is printed as type and message, and reading goes on.
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>
    /// The first live component of that type, on an active object.
    /// </summary>
    static Component Find(string typeName)
    {
        // The name is looked up, namespace included, in the assembly that defines GameManager; a
        // type not found there gives null and the message below.
        Type type = typeof(GameManager).Assembly.GetType(typeName);
        Component found = type == null ? null : (Component)Object.FindObjectOfType(type);
        if (found == null)
        {
            Console.WriteLine("no live " + typeName);
        }
        return found;
    }

    static void Show(string name)
    {
        // Searches every object, inactive ones included, and takes the first one with that name.
        GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (go == null)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        Console.WriteLine(name + " active=" + go.activeSelf + " pos=" + go.transform.position + " rot=" + go.transform.localEulerAngles);
        foreach (Component c in go.GetComponents<Component>())
        {
            // The test order decides the line printed: a Rigidbody gets its own test, and a
            // component of none of these types, such as a Collider or the Transform, prints
            // nothing.
            if (c is Button button)
            {
                Console.WriteLine("  Button.interactable=" + button.interactable);
            }
            else if (c is Rigidbody body)
            {
                Console.WriteLine("  Rigidbody.isKinematic=" + body.isKinematic);
            }
            else if (c is Behaviour behaviour)
            {
                Console.WriteLine("  " + c.GetType().Name + ".enabled=" + behaviour.enabled);
            }
        }
    }
}
