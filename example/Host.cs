/*
 * Plays the lock scene from lines of text, turning each line into what a player or the physics
 * would give the scene: mouse presses and drags, clicks and values on UI controls, trigger and
 * collision messages, and direct moves. Run passes lines to Do until input ends or Quit is set,
 * and Application.quitting also sets Quit. Do hands most commands to Command, and a frame follows
 * only when Command returns true, so a refused command leaves the scene untouched.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the lock scene, runs frames, and turns typed commands into what a player's mouse and
/// the physics would deliver.
/// </summary>
public class Host
{
    /// <summary>
    /// The object of the last press that is not yet released; drag and release act on it. A press
    /// of an object that can't be found sets it to null, which drops any earlier hold.
    /// </summary>
    GameObject held;
    public bool Quit { get; private set; }

    public Host()
    {
        // LoadScene only marks the load. The Frame below builds the scene at the end of its first
        // frame and runs Start in the second.
        Engine.AddScene(0, "lock", LockScene.Build);
        Application.quitting += () => Quit = true;
        SceneManager.LoadScene(0);
        Frame();
    }

    public void Run(TextReader input)
    {
        string line;
        while (!Quit && (line = input.ReadLine()) != null) Do(line);
    }

    /// <summary>Runs one command and, but for show, the frame that follows it.</summary>
    public void Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // A missing word gives IndexOutOfRangeException and a bad number gives FormatException,
        // and both are reported as incomplete. An int too large for int.Parse gives
        // OverflowException, which the second catch prints whole.
        try
        {
            if (w[0] == "show") Show(w[1]);
            else if (w[0] == "quit") Quit = true;
            else if (Command(w)) Frame();
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine("incomplete command: " + line);
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }

    static void Frame()
    {
        // A frame that ends in a scene load gets a second one, so the new objects have run Start
        // before the next command: the first call rebuilds them and the second starts them.
        if (Engine.RunFrame()) Engine.RunFrame();
    }

    bool Command(string[] w)
    {
        switch (w[0])
        {
            case "press":
                held = Get(w[1]);
                if (held == null) return false;
                // The mouse is put over the object on screen: hookpick at (-10, 5, 0) maps to
                // (300, 350).
                Input.mousePosition = Camera.main.WorldToScreenPoint(held.transform.position);
                Engine.Send(held, "OnMouseDown");
                return true;
            case "drag":
                if (held == null) return Say("nothing is held");
                Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
                Engine.Send(held, "OnMouseDrag");
                return true;
            case "release":
                if (held == null) return Say("nothing is held");
                Engine.Send(held, "OnMouseUp");
                held = null;
                return true;
            case "click":
                var button = Control<Button>(w[1]);
                button?.onClick.Invoke();
                return button != null;
            case "slider":
                var slider = Control<Slider>(w[1]);
                // The Slider clamps the value, and a value equal to the current one calls no
                // listeners but still runs a frame.
                if (slider != null) slider.value = Number(w[2]);
                return slider != null;
            case "dropdown":
                var dropdown = Control<Dropdown>(w[1]);
                // The number is parsed before the dropdown is checked, so a bad number always
                // reads as incomplete. An option of 3 is refused.
                int option = int.Parse(w[2]);
                if (dropdown == null) return false;
                if (option < 0 || option > 2) return Say("the dropdown has options 0 to 2");
                dropdown.value = option;
                return true;
            case "trigger":
            case "untrigger":
            case "collide":
            case "touch":
            case "part":
                return Contact(w[0], w[1], w[2]);
            case "move":
                var o = Get(w[1]);
                if (o != null) o.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                return o != null;
            case "frame":
                // The frame that follows a successful command counts as the last one, so the loop
                // runs n - 1 times: 'frame 3' gives 3 frames, while 'frame', 'frame 1' and 'frame
                // 0' each give 1.
                for (int n = w.Length > 1 ? int.Parse(w[1]) : 1; n > 1; n--) Frame();
                return true;
            default:
                return Say("unknown command: " + w[0]);
        }
    }

    /// <summary>B's collider enters, stays in or leaves A's; both get the message, when both colliders are enabled.</summary>
    static bool Contact(string kind, string a, string b)
    {
        GameObject first = Get(a), second = Get(b);
        if (first == null || second == null) return false;
        Collider one = first.GetComponent<Collider>(), other = second.GetComponent<Collider>();
        if (one == null || other == null || !one.enabled || !other.enabled) return Say("no contact: a collider is missing or off");
        // trigger and untrigger both end in trigger. The first gives the enter message and the
        // other the exit message, and each side gets the other's collider.
        if (kind.EndsWith("trigger"))
        {
            string message = kind == "trigger" ? "OnTriggerEnter" : "OnTriggerExit";
            Engine.Send(first, message, other);
            Engine.Send(second, message, one);
            return true;
        }
        string collision = kind == "collide" ? "OnCollisionEnter" : kind == "touch" ? "OnCollisionStay" : "OnCollisionExit";
        Engine.Send(first, collision, new Collision(second));
        Engine.Send(second, collision, new Collision(first));
        return true;
    }

    static T Control<T>(string name) where T : Selectable
    {
        var o = Get(name);
        if (o == null) return null;
        T control = o.GetComponent<T>();
        if (control == null) Say(name + " has no " + typeof(T).Name);
        else if (!control.interactable) Say(name + " is not interactable: the player's input is ignored");
        else return control;
        return null;
    }

    static GameObject Get(string name)
    {
        var o = GameObject.Find(name);
        // Only active objects are found, so a hidden pin can't be pressed, moved or touched,
        // though show still reports it.
        if (o == null) Say("no active object named " + name);
        return o;
    }

    static bool Say(string text)
    {
        Console.WriteLine(text);
        return false;
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Show(string name)
    {
        var o = Engine.Objects.FirstOrDefault(x => x.name == name);
        if (o == null)
        {
            Say("no object named " + name);
            return;
        }
        string s = name + ": " + (o.activeInHierarchy ? "active" : "inactive") + ", position " + o.transform.position;
        if (o.GetComponent<Rigidbody>() is Rigidbody rb) s += ", kinematic " + rb.isKinematic + ", gravity " + rb.useGravity;
        if (o.GetComponent<Collider>() is Collider c) s += ", collider " + (c.enabled ? "enabled" : "disabled");
        if (o.GetComponent<Renderer>() is Renderer r) s += ", colour " + r.material.color;
        if (o.GetComponent<Selectable>() is Selectable ui) s += ", interactable " + ui.interactable;
        if (o.GetComponent<Slider>() is Slider slider) s += ", value " + slider.value;
        if (o.GetComponent<Dropdown>() is Dropdown dropdown) s += ", value " + dropdown.value;
        if (o.GetComponent<InputField>() is InputField input) s += ", text \"" + input.text + "\"";
        Console.WriteLine(s);
    }
}
