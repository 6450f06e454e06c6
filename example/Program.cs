using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Starts the game at the lobby and turns typed commands, one a line, into input and button
// clicks, running frames between them. Saves go to SAVE_DIR where it is set.
public static partial class Program
{
    const string Help = "commands: press <Component>.<Method> [object] | drag <x> <y> | release | key <KeyCode> | wait <seconds> | show";

    public static void Main()
    {
        Application.persistentDataPath = Environment.GetEnvironmentVariable("SAVE_DIR") ?? Application.persistentDataPath;
        Setup();
        // LoadLevel only stores the name as the pending level, so frames run before the first
        // show.
        Application.LoadLevel("Only_Lobby_Scene");
        Engine.Frame();
        Run("wait 0.1");
        Run("show");
        Console.WriteLine(Help);
        for (string Line; (Line = Console.ReadLine()) != null;)
        {
            // A failing command, such as a missing word, a bad number or an unknown component,
            // prints its message and the loop goes on.
            try { Run(Line); }
            catch (Exception Error) { Console.WriteLine(Error.Message); }
        }
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so a blank line gives no words and reaches the null case,
        // which still runs one frame.
        string[] Word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Looked up before the switch. The lobby has no joystick, so there drag and release only
        // run the frame.
        JoyStick_Script Joystick = UnityEngine.Object.FindObjectOfType(typeof(JoyStick_Script)) as JoyStick_Script;
        switch (Word.FirstOrDefault())
        {
            case "press": Press(Word[1], Word.ElementAtOrDefault(2)); break;
            case "drag":
                Input.mousePosition = new Vector3(float.Parse(Word[1]), float.Parse(Word[2]));
                Joystick?.OnDrag();
                break;
            case "release": Joystick?.OnEndDrag(); break;
            // Input.GetKey answers from Engine.Keys, so the key reads as held during the frame
            // below and is cleared after it.
            case "key": Engine.Keys.Add(Enum.Parse<KeyCode>(Word[1])); break;
            case "wait":
                // With the frame at the end, this runs ceiling(seconds / FrameTime) frames, and at
                // least one. A ratio of 5.5 runs frames 1 to 5 here and a sixth below.
                for (int Frame = 1; Frame < float.Parse(Word[1]) / Engine.FrameTime; Frame++) Engine.Frame();
                break;
            case "show": Show(); return;
            case null: break;
            default: Console.WriteLine(Help); return;
        }
        Engine.Frame();
        Engine.Keys.Clear();
    }

    // A button's click: the public method on the scene's active component, or a static one (such
    // as Object.Destroy, which closes a pop-up), given the named object where it takes one.
    static void Press(string target, string argument)
    {
        string[] Part = target.Split('.');
        // The game's own types are tried first, then UnityEngine's, so Object.Destroy resolves to
        // UnityEngine.Object.
        Type Type = typeof(LobbyManager_Script).Assembly.GetType(Part[0]) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + Part[0])
            ?? throw new Exception("no component " + Part[0]);
        MethodInfo Method = Type.GetMethods().First(m => m.Name == Part[1] && m.GetParameters().Length <= 1);
        object Owner = Method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(Type) ?? throw new Exception(Part[0] + " is not on screen");
        // The one argument is always the object found by name, so the method's parameter must
        // accept a GameObject. DoNotWrapExceptions lets the method's own exception reach Main with
        // its message.
        Method.Invoke(Owner, BindingFlags.DoNotWrapExceptions, null, Method.GetParameters().Length == 0 ? null : new object[] { GameObject.Find(argument) }, null);
    }

    static void Show()
    {
        Console.WriteLine("[" + Application.loadedLevelName + "]");
        foreach (Text Text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != ""))
            Console.WriteLine(Text.name + ": " + Text.text);
        Transform Root = (GameObject.Find("Lobby_Scene") ?? GameObject.Find("In-Game_UI")).transform;
        // Only direct children that are active themselves and carry no Text are listed, which
        // leaves out labels and switched-off pop-ups.
        Console.WriteLine("on screen: " + string.Join(", ", Enumerable.Range(0, Root.childCount).Select(Root.GetChild)
            .Where(c => c.gameObject.activeSelf && !c.GetComponent<Text>()).Select(c => c.name)));
        GameObject Ships = GameObject.Find("CargoShip_Img");
        if (Ships != null)
            Console.WriteLine("cargo ships: " + string.Join(", ", Enumerable.Range(0, Ships.transform.childCount).Select(Ships.transform.GetChild)
                .Select(s => s.name + (s.GetComponent<Image>().color.r == 1 ? " lit" : " dark") + (s.GetChild(0).gameObject.activeSelf && s.GetChild(0).GetComponent<Image>().enabled ? " new" : ""))));

        GameController_Script Controller = UnityEngine.Object.FindObjectOfType(typeof(GameController_Script)) as GameController_Script;
        if (Controller == null) return;
        Console.WriteLine("planets: " + string.Join(", ", Controller.Manager.PlanetList.Select(p => p.name + " type " + p.PlanetType + " at " + (Vector2)p.transform.position)));
        Console.WriteLine("asteroids at " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Asteroid_Script>().Select(a => (Vector2)a.transform.position)));
        Console.WriteLine("field items: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<FieldItem_Script>().Where(i => i.ItemType != 0)
            .Select(i => i.name + " type " + i.ItemType + " at " + (Vector2)i.transform.position)));
        Console.WriteLine("ship at " + (Vector2)Controller.Ship.transform.position + ", heading " + Controller.Ship.transform.eulerAngles.z.ToString("0")
            + " degrees from up, counter-clockwise, " + (Controller.FreeMove ? "flying" : "orbiting " + Controller.CrashPlanet.name));
        Console.WriteLine("seats: " + string.Join(", ", Controller.Manager.SlotList.Select(s => s.Data == null ? "empty" : "to planet " + s.Data.PassengerType + " tier " + s.Data.PassengerTier)));
    }
}
