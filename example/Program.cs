// The console host: does the Unity engine's part of laying out each scene and calling the scripts,
// driven by typed commands. Scenes hold plain objects named after the fields that hold them.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

[assembly: InternalsVisibleTo("Tests")]

public static class Program
{
    // The build list: a scene's place in it is its number.
    public static readonly string[] Scenes = { "truckmain", "World1", "asfandmain", "Level1.1", "Level1.2", "Level1.3", "Level1.4", "Level1.5", "Level1.6", "asifmain" };

    /// <summary>
    /// Lays out the first scene in the list, runs one frame so each script's Update runs once after
    /// Start, and prints the state. It then reads one command per line until a script calls
    /// Application.Quit or input ends. Where Run returns null the state is printed; otherwise the
    /// error text is printed in its place.
    /// </summary>
    public static void Main()
    {
        Load("truckmain");
        Console.WriteLine(Run("frame") ?? State());
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line) ?? State());
    }

    // Drops the old scene's objects, makes the new one's, sets the scripts' fields and sends Start.
    public static void Load(string scene)
    {
        // The pending request is cleared before the name is checked. So a name that is not in the
        // list is dropped: the old scene stays and the next command does not retry it.
        Application.levelToLoad = null;
        int index = Array.IndexOf(Scenes, scene);
        if (index < 0)
        {
            Console.WriteLine("scene " + scene + " is not in the build list");
            return;
        }
        // Nothing is cleared when the name is not found, so a failed load leaves the old objects
        // in place.
        GameObject.all.Clear();
        Application.loadedLevelName = scene;
        // The number is the name's place in Scenes; for example, Level1.1 is 3.
        Application.loadedLevel = index;
        if (scene == "truckmain" || scene == "asifmain")
        {
            MainMenu1 menu = Place(new GameObject("MainMenu1").AddComponent<MainMenu1>());
            menu.Bike = new[] { new GameObject("Bike0"), new GameObject("Bike1"), new GameObject("Bike2") };
            menu.Locked = new[] { new GameObject("Locked0"), new GameObject("Locked1") };
            menu.bestcoin = new GameObject("bestcoin").AddComponent<Text>();
            menu.ads = new GameObject("ads").AddComponent<ShowAds>();
            Place(new GameObject("soundmute").AddComponent<soundmute>());
        }
        else if (scene == "World1")
        {
            Place(new GameObject("LevelSelectScript").AddComponent<LevelSelectScript>());
            // With LockLevel.levels at 6 this makes LockedLevel2 to LockedLevel6; level 1 gets no
            // lock object.
            for (int i = 2; i <= LockLevel.levels; i++)
                new GameObject("LockedLevel" + i);
        }
        else
        {
            // Every other name in Scenes, asfandmain included, gets this level layout.
            GameMenu menu = Place(new GameObject("GameMenu").AddComponent<GameMenu>());
            menu.MissionCom = new GameObject("MissionCom").AddComponent<Text>();
            menu.ads = new GameObject("ads").AddComponent<ShowAds>();
            new GameObject("Missions").AddComponent<Missions>();
            for (int i = 0; i < 16; i++)
                new GameObject("Marker" + i) { tag = "missions" }.AddComponent<ROTATE>();
            // The tags matter: Run's enter command finds the truck by the Truck tag and the
            // trigger by the tag it is given.
            GameObject truck = new GameObject("Truck") { tag = "Truck" };
            truck.AddComponent<Rigidbody>();
            MissionComplete mission = truck.AddComponent<MissionComplete>();
            mission.truck = truck;
            // The truck field is set before Place, so Place keeps it. The next three lines
            // dereference Wood1 to Wood3, so those fields must be set by now, and Place fills any
            // that are still null.
            Place(mission);
            mission.Wood1.AddComponent<Rigidbody>();
            mission.Wood2.AddComponent<Rigidbody>();
            mission.Wood3.AddComponent<Rigidbody>();
            // Both triggers need a Collider, or Run's enter command refuses them.
            new GameObject("Goal") { tag = "missionComplete" }.AddComponent<Collider>();
            new GameObject("Factory") { tag = "factory" }.AddComponent<Collider>();
        }
        // The list is copied first because a Start that makes objects would change it during the
        // loop. Start goes to the objects in the order they were made, inactive ones included.
        foreach (GameObject g in GameObject.all.ToArray())
            g.SendMessage("Start", null);
    }

    // Sets each unset GameObject field of a script to a new object named after it, as Unity's inspector would.
    static T Place<T>(T script) where T : MonoBehaviour
    {
        // Only public instance fields whose type is exactly GameObject are set, so arrays and Text
        // fields are left alone. A field named Main gets an object named Main, which is the name
        // the tests look for.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.FieldType == typeof(GameObject) && f.GetValue(script) == null)
                f.SetValue(script, new GameObject(f.Name));
        return script;
    }

    // Runs one command, then any scene load it asked for, then one frame. Returns what was wrong with it, or null.
    public static string Run(string command)
    {
        // Runs of spaces count as one. For example, "click Selectlevel 1.3" gives the verb click,
        // the method Selectlevel and the argument 1.3; any word after the third is ignored.
        string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        string arg = words.Length > 1 ? words[1] : null;
        KeyCode key;
        // A key word that does not parse, or that is missing, falls through to the last branch and
        // is reported as an unknown command.
        if (verb == "click")
        {
            if (!Click(arg, words.Length > 2 ? words[2] : null))
                return "no script of this scene has a method " + arg;
        }
        else if (verb == "key" && Enum.TryParse(arg, out key))
            Input.keyDown = key;
        else if (verb == "enter")
        {
            GameObject truck = GameObject.FindGameObjectWithTag("Truck");
            GameObject trigger = GameObject.FindGameObjectWithTag(arg);
            if (truck == null || trigger == null || trigger.GetComponent<Collider>() == null)
                return "no truck or no trigger tagged " + arg + " here";
            truck.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
        }
        else if (verb != "frame")
            return "unknown command: " + command + " (try click METHOD [ARG], key Escape, enter TAG or frame)";
        // A scene asked for during the command is loaded before this frame, so the new scene's
        // Update runs right after its Start. A request by number is a boxed int, so the as cast
        // gives null and the number indexes Scenes; for example, 3 gives Level1.1.
        if (Application.levelToLoad != null)
            Load(Application.levelToLoad as string ?? Scenes[(int)Application.levelToLoad]);
        // The active flag is read as the loop reaches each object, so an object hidden by an
        // earlier Update in the same frame gets no Update.
        foreach (GameObject g in GameObject.all.ToArray())
            if (g.active)
                g.SendMessage("Update", null);
        // The key is cleared after Update, so GetKeyDown reports it during one frame only.
        Input.keyDown = null;
        return null;
    }

    // A button press: calls the public method of that name on the scene's scripts.
    static bool Click(string method, string arg)
    {
        bool found = false;
        // Scripts on inactive objects are searched too. Every script that declares the method is
        // called, not just the first.
        foreach (MonoBehaviour script in GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
        {
            // DeclaredOnly skips inherited members such as print. A bare click gives the empty
            // name, which matches no method, so Click returns false.
            MethodInfo m = script.GetType().GetMethod(method ?? "", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m == null)
                continue;
            // A method with one parameter gets the third word, or null when there is none.
            m.Invoke(script, m.GetParameters().Length == 0 ? null : new object[] { arg });
            found = true;
        }
        return found;
    }

    /// <summary>
    /// Lists the active objects with their turn angles, every object that has a Text (shown or not)
    /// with its text, and all stored prefs in key order.
    /// </summary>
    static string State()
    {
        return "scene " + Application.loadedLevelName + ", volume " + AudioListener.volume + ", time scale " + Time.timeScale
            + "\nactive: " + string.Join(" ", GameObject.all.Where(g => g.active).Select(g => g.name + Angle(g.GetComponent<Transform>())))
            + "\ntexts: " + string.Join(", ", GameObject.all.Where(g => g.GetComponent<Text>() != null).Select(g => g.name + " \"" + g.GetComponent<Text>().text + "\""))
            + "\nprefs: " + string.Join(", ", PlayerPrefs.stored.Select(p => p.Key + "=" + p.Value));
    }

    static string Angle(Transform t)
    {
        // Objects that were never turned show no angles, so only objects turned by scripts, such
        // as the shown marker, print something like (0,3,0).
        return t.angleX == 0 && t.angleY == 0 && t.angleZ == 0 ? "" : "(" + t.angleX + "," + t.angleY + "," + t.angleZ + ")";
    }
}
