/*
 * The start: builds the flat and plays it from typed commands, one a line, running the stand-in's
 * frame loop as they ask. It prints the stand-in's lines, and each subtitle line and objective as
 * it leaves the screen.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the flat from standard input: each line is split into a verb and its arguments, turned
/// into input state, a direct call on a scene script or a printed report, and then the frame loop
/// is stepped by a whole number of frames. After every step the subtitle and objective boxes are
/// checked, so each text is printed once it stops growing. One Flat, the phone field with its
/// caret, and the last text seen in each box are shared by all commands.
/// </summary>
public class Commands
{
    readonly Flat flat;
    /// <summary>
    /// The last text each box held after a step. Empty means there is nothing yet to print.
    /// </summary>
    string subtitleShown = "", objectiveShown = "";
    /// <summary>
    /// The phone field's text and caret persist between type commands, so the validator keeps
    /// editing the same field and later typing is added after earlier typing.
    /// </summary>
    string phoneField = "";
    int phoneCaret;

    public Commands(Flat flat) => this.flat = flat;

    public static void Main()
    {
        var commands = new Commands(new Flat());
        string line;
        while (!FrameLoop.quit && (line = Console.ReadLine()) != null)
            try
            {
                // A bad number, an unknown key name or a missing second argument prints "not
                // understood" and reading goes on. Any other exception ends the program.
                commands.Do(line);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("not understood: " + line);
            }
    }

    public void Do(string line)
    {
        Console.WriteLine("> " + line);
        // Splits only at the first space, so the text after the verb keeps its spaces for type and
        // look. For example, "hold W 1.5" gives "hold" and "W 1.5", and numbers is then ["W",
        // "1.5"].
        var words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        var numbers = rest.Split(' ');
        switch (words[0])
        {
            case "wait":
                Frames(Number(rest));
                break;
            case "press":
                // Down for one frame, up in the next, as a hand lets go before it moves the mouse.
                Input.keysDown.Add(Key(rest));
                Frames(2 * FrameLoop.frameTime);
                break;
            case "hold":
                var (key, seconds) = (Key(numbers[0]), Number(numbers[1]));
                Input.keysDown.Add(key);
                // The key is in keysDown for the first step and in keysHeld for the whole
                // duration. Only keysHeld is cleared here afterwards.
                Input.keysHeld.Add(key);
                Frames(seconds);
                Input.keysHeld.Remove(key);
                break;
            case "mouse":
                (Input.mouseX, Input.mouseY) = (Number(numbers[0]), Number(numbers[1]));
                // Nothing here sets the motion back to zero afterwards.
                Frames(FrameLoop.frameTime);
                break;
            case "look":
                Look(rest);
                break;
            case "click":
                Click(rest);
                break;
            case "slider":
                if (!OnScreen("pause canvas")) break;
                Flat.Find<Slider>("pause canvas").value = Number(rest);
                Flat.Find<MouseLook>("camera").changeSens();
                break;
            case "select":
                (Flat.Find<TMP_Dropdown>("dropdown").value, Flat.Find<TMP_Dropdown>("dropdown with placeholder").value) = ((int)Number(numbers[0]), (int)Number(numbers[1]));
                break;
            case "type":
                foreach (char typed in rest) flat.phoneValidator.Validate(ref phoneField, ref phoneCaret, typed);
                Console.WriteLine($"phone field: \"{phoneField}\"");
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: wait S, press KEY, hold KEY S, mouse DX DY, look NAME, click NAME, slider V, select A B, type TEXT, show");
                break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same way on every machine locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name);

    void Frames(float seconds)
    {
        // Seconds are rounded to whole frames, and Math.Round rounds halves to even: 1.5 frame
        // times gives 2 steps and 2.5 also gives 2. Zero or negative seconds give no step, and
        // stepping stops early once quit is set.
        for (int i = (int)Math.Round(seconds / FrameLoop.frameTime); i > 0 && !FrameLoop.quit; i--)
        {
            FrameLoop.Step();
            Watch(flat.subtitle, "subtitle", ref subtitleShown);
            Watch(flat.objective, "objective", ref objectiveShown);
        }
    }

    /// <summary>Prints what the text showed once it leaves the screen.</summary>
    static void Watch(Text text, string what, ref string shown)
    {
        // While the text only grows (being typed out), nothing prints. When it is cleared or
        // replaced by a line that does not start with the last one, the last full text is printed
        // once.
        if (shown != "" && !text.text.StartsWith(shown)) FrameLoop.Print($"{what}: \"{shown}\"");
        shown = text.text;
    }

    /// <summary>The mouse motion for one frame that turns the view onto the object, through MouseLook.</summary>
    void Look(string name)
    {
        var target = SceneObjects.Find(name);
        if (target == null)
        {
            Console.WriteLine("nothing here is called " + name);
            return;
        }
        var box = target.GetComponent<BoxCollider>();
        var aim = target.transform.position + (box == null ? default : box.center) - flat.view.transform.position;
        var facing = flat.view.transform.forward;
        // Angle(x, z) is a heading that is 0 along +z and 90 along +x, so turn is the heading
        // change needed to face the aim point.
        float turn = Angle(aim.x, aim.z) - Angle(facing.x, facing.z);
        float pitch = -Angle(aim.y, MathF.Sqrt(aim.x * aim.x + aim.z * aim.z)) + Angle(facing.y, MathF.Sqrt(facing.x * facing.x + facing.z * facing.z));
        float step = Flat.Find<MouseLook>("camera").mouseSensitivity * Time.timeScale * FrameLoop.frameTime;
        if (step != 0)
        {
            // Wraps the turn into -180 to 180 before dividing. For example, a turn of 350 gives
            // (890 % 360) - 180 = -10 degrees, the short way round.
            Input.mouseX = ((turn + 540) % 360 - 180) / step;
            Input.mouseY = -pitch / (step * 1.5f);
        }
        Frames(FrameLoop.frameTime);
    }

    static float Angle(float y, float x) => MathF.Atan2(y, x) * 180 / MathF.PI;

    static bool OnScreen(string name)
    {
        if (SceneObjects.Find(name).activeInHierarchy) return true;
        Console.WriteLine(name + " is not on screen");
        return false;
    }

    /// <summary>A UI button, calling what its onClick names, while its panel is on screen.</summary>
    void Click(string button)
    {
        string panel = button switch
        {
            "start" or "quit" => "menu",
            "settingsquit" => "pause canvas",
            "closeletter" or "test" => "letter ui",
            "dropdown" => "dropdown panel",
            _ => null,
        };
        if (panel == null)
        {
            Console.WriteLine("buttons: start, quit, settingsquit, closeletter, test, dropdown");
            return;
        }
        if (!OnScreen(panel)) return;
        switch (button)
        {
            case "start": Flat.Find<Menu>(panel).StartTheGame(); break;
            case "quit": Flat.Find<Menu>(panel).QuitTheGame(); break;
            case "settingsquit": Flat.Find<Settings>("ui").quitGame(); break;
            case "closeletter": Flat.Find<closeLetterTextButton>(panel).closeLetter(); break;
            case "test": Flat.Find<closeLetterTextButton>(panel).testVoid(); break;
            case "dropdown":
                Flat.Find<DropdownSample>(panel).OnButtonClick();
                Console.WriteLine($"dropdown text: \"{Flat.Find<TextMeshProUGUI>(panel).text}\"");
                break;
        }
        Frames(FrameLoop.frameTime);
    }

    void Show()
    {
        var eye = flat.view.transform;
        var facing = eye.forward;
        // The heading is shifted into 0 to 360. Pitch is negated, so looking down reads as a
        // positive angle.
        Console.WriteLine($"player at {flat.player.transform.position}, facing {(Angle(facing.x, facing.z) + 360) % 360:0}°, pitch {-Angle(facing.y, MathF.Sqrt(facing.x * facing.x + facing.z * facing.z)):0}°");
        Console.WriteLine(Physics.Raycast(new Ray(eye.position, facing), out var hit) ? $"looking at {hit.transform.name}, {hit.distance:0.00} away" : "looking at nothing");
        Console.WriteLine($"cursor colour {Flat.Find<Image>("cursor").color}; time scale {Time.timeScale}; cursor {Cursor.lockState}, {(Cursor.visible ? "visible" : "hidden")}");
        bool listening = SceneObjects.gameObjects.Any(o => o.activeInHierarchy && o.GetComponent<AudioListener>()?.enabled == true);
        Console.WriteLine($"audio listener {(listening ? "on" : "off")}");
        Console.WriteLine($"subtitle \"{flat.subtitle.text}\"; objective \"{flat.objective.text}\"");
        Console.WriteLine($"camera drew: {flat.view.targetTexture?.image}; in the flat: {Flat.Find<triggerSpace>("flat").inSpace}");
    }
}
