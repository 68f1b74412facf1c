// Example host: does the Unity player's part for the start of the game and no more. It creates the
// boot scene's object with EngineCreater, runs the Unity stand-in's frame loop until asked to quit,
// hands the user's input from standard input to the stand-in, and prints the screen on request.
//   type <path> <text>   types text into the UIInput of the object at <path>, or sets the value
//                        (0..1) of the UISlider there
//   click <path>         selects and clicks the object at <path> (NGUI's OnSelect, OnClick); the path may hold spaces
//   tap <x> <y>          touches the screen at pixel (x, y) (origin bottom-left) and lifts: a press
//                        and a release of the stand-in's Input, one frame apart
//   joystick <dx> <dy>   holds the on-screen joystick pushed by (dx, dy) (each -1..1) until the
//                        next joystick command; `joystick 0 0` lets it go
//   screen               prints the active views, the text of their labels and inputs, the
//                        sliders and toggles of panels (and the HP bars over avatars), the buttons, the sounds playing (clip,
//                        volume), and the hero's grid cell and position
//   quit                 ends the run
// A <path> is the object's path in the hierarchy as `screen` prints it ("name[n]" for the n-th of
// children sharing a name; a button's line ends with its icon's sprite name in brackets), e.g.
// UICamera/uiLayer/AccountLoginPanel/pageLocalLogin/btnEnterCenterServer.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        var commands = new ConcurrentQueue<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
                commands.Enqueue(line);
            commands.Enqueue("quit");
        }) { IsBackground = true }.Start();

        PlayerLoop.realTime = true;
        new GameObject("EngineCreater").AddComponent<EngineCreater>();
        while (true)
        {
            PlayerLoop.Frame();
            while (commands.TryDequeue(out var command))
            {
                if (command.Trim() == "quit")
                {
                    Application.Quit();
                    return 0;
                }
                Console.Out.Write(Execute(command));
                Console.Out.Flush();
            }
            Thread.Sleep(1000 / 30);
        }
    }

    /// <summary>Runs one input command against the stand-in and returns what it prints.</summary>
    public static string Execute(string command)
    {
        var parts = command.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
            return "";
        if (parts[0] == "click")
            parts = command.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);  // a path may hold spaces ("Scroll View")
        switch (parts[0])
        {
            case "screen":
                return Screen();
            case "click":
            case "type":
                var go = parts.Length > 1 ? FindByPath(parts[1]) : null;
                if (go == null)
                    return "no active object at " + (parts.Length > 1 ? parts[1] : "") + "\n";
                if (parts[0] == "click")
                {
                    UICamera.selectedObject = go;  // a press selects the object (OnSelect), as NGUI's UICamera does
                    go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                }
                else if (go.GetComponent<UISlider>() != null)
                    go.GetComponent<UISlider>().value = float.Parse(parts.Length > 2 ? parts[2] : "0", System.Globalization.CultureInfo.InvariantCulture);
                else
                {
                    var input = go.GetComponent<UIInput>();
                    if (input == null)
                        return "no UIInput or UISlider at " + parts[1] + "\n";
                    input.value = parts.Length > 2 ? parts[2] : "";
                }
                return "ok\n";
            case "tap":
            case "joystick":
                var xy = command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Skip(1)
                    .Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                if (xy.Length != 2)
                    return parts[0] + " needs two numbers\n";
                if (parts[0] == "tap")
                    Tap(new Vector3(xy[0], xy[1], 0f));
                else
                    Joystick(new Vector2(xy[0], xy[1]));
                return "ok\n";
            default:
                return "commands: type <path> <text> | click <path> | tap <x> <y> | joystick <dx> <dy> | screen | quit\n";
        }
    }

    /// <summary>Where the joystick is held from while a `joystick` push is on (the stick's centre on the screen).</summary>
    static Vector3? joystickCentre;

    /// <summary>A finger down at the point for one frame, then up.</summary>
    static void Tap(Vector3 point)
    {
        Input.SetMousePosition(point);
        Input.PressMouseButton(0);
        PlayerLoop.Frame();
        Input.ReleaseMouseButton(0);
    }

    /// <summary>
    /// Holds the joystick pushed by <paramref name="push"/> (a fraction of its zone radius each way): the finger goes
    /// down at the stick's centre (bottom-left of the screen) for one frame, then moves by the push. Zero lifts it.
    /// </summary>
    static void Joystick(Vector2 push)
    {
        var stick = UnityEngine.Object.FindObjectsOfType<EasyJoystick>().FirstOrDefault();
        float radius = stick != null ? stick.ZoneRadius : 100f;
        if (push == Vector2.zero)
        {
            if (joystickCentre != null)
                Input.ReleaseMouseButton(0);
            joystickCentre = null;
            return;
        }
        Vector3 moved(Vector3 centre) => centre + new Vector3(push.x * radius, push.y * radius, 0f);
        if (joystickCentre != null)
        {
            Input.SetMousePosition(moved(joystickCentre.Value));
            return;
        }
        var start = new Vector3(UnityEngine.Screen.width * 0.15f, UnityEngine.Screen.height * 0.25f, 0f);
        joystickCentre = start;
        Input.SetMousePosition(start);
        Input.PressMouseButton(0);
        PlayerLoop.Frame();
        Input.SetMousePosition(moved(start));
    }

    public static GameObject FindByPath(string path)
    {
        var names = path.Trim('/').Split('/');
        foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.name == names[0]))
        {
            var found = root;
            for (int i = 1; i < names.Length && found != null; i++)
                found = Child(found, names[i]);
            if (found != null && found.gameObject.activeInHierarchy)
                return found.gameObject;
        }
        return null;
    }

    // A path part is a child's name, with "[n]" after it for the n-th (from 0) of children sharing that name.
    static Transform Child(Transform parent, string part)
    {
        int n = 0, open = part.LastIndexOf('[');
        if (open > 0 && part.EndsWith("]") && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out n))
            part = part.Substring(0, open);
        return parent.Cast<Transform>().Where(c => c.name == part).Skip(n).FirstOrDefault();
    }

    public static string PathOf(Transform t)
    {
        if (t.parent == null)
            return t.name;
        var same = t.parent.Cast<Transform>().Where(c => c.name == t.name).ToList();
        return PathOf(t.parent) + "/" + t.name + (same.Count > 1 ? "[" + same.IndexOf(t) + "]" : "");
    }

    /// <summary>The stand-in's screen: the active views, then their labels, inputs and buttons.</summary>
    public static string Screen()
    {
        var text = new StringBuilder();
        foreach (var view in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b is Panel || b is UIViewBase || b is PrireLin.Utilities.Scene))
            text.AppendLine("view   " + view.GetType().Name + " " + PathOf(view.transform));
        foreach (var label in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => !string.IsNullOrEmpty(l.text)))
            text.AppendLine("label  " + PathOf(label.transform) + ": " + label.text);
        foreach (var input in UnityEngine.Object.FindObjectsOfType<UIInput>())
            text.AppendLine("input  " + PathOf(input.transform) + ": " + input.value);
        foreach (var slider in UnityEngine.Object.FindObjectsOfType<UISlider>().Where(sl => sl.GetComponentInParent<Panel>() != null || sl.GetComponentInParent<PlayerView>() != null))
            text.AppendLine("slider " + PathOf(slider.transform) + ": " + slider.value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        foreach (var toggle in UnityEngine.Object.FindObjectsOfType<UIToggle>().Where(tg => tg.GetComponentInParent<Panel>() != null))
            text.AppendLine("toggle " + PathOf(toggle.transform) + ": " + (toggle.value ? "on" : "off"));
        foreach (var button in UnityEngine.Object.FindObjectsOfType<UIButton>())
            text.AppendLine("button " + PathOf(button.transform) + string.Concat(button.GetComponentsInChildren<UISprite>()
                .Where(sp => sp.transform.parent == button.transform && !string.IsNullOrEmpty(sp.spriteName)).Select(sp => " [" + sp.spriteName + "]")));
        // Other objects that take a click themselves (a game script with an OnClick of its own).
        foreach (var clickable in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.GetComponent<UIButton>() == null
            && b.GetType().Assembly == typeof(EngineCreater).Assembly
            && b.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null))
            text.AppendLine("button " + PathOf(clickable.transform) + " (" + clickable.GetType().Name + ")");
        foreach (var source in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying && a.clip != null))
            text.AppendLine("audio  " + source.clip.name + (source.loop ? " loop" : "") + " volume " + source.volume.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        var hero = ManagerTemplate<PlayerManager>.instance.playerView;
        if (hero != null && hero.activeInHierarchy)
            text.AppendLine("hero   cell " + PlayerManager.heroVO.curGridPos + " position " + hero.transform.position + " camera " + (Camera.main != null ? Camera.main.transform.position.ToString() : "none"));
        return text.ToString();
    }
}
