// Example host: does the Unity player's part for the start of the game and no more. It creates the
// boot scene's object with EngineCreater, runs the Unity stand-in's frame loop until asked to quit,
// hands the user's input from standard input to the stand-in, and prints the screen on request.
//   type <path> <text>   types text into the UIInput of the object at <path>
//   click <path>         clicks the object at <path> (NGUI's OnClick)
//   screen               prints the active views and the text of their labels, buttons and inputs
//   quit                 ends the run
// A <path> is the object's path in the hierarchy as `screen` prints it, e.g.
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
                    go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                else
                {
                    var input = go.GetComponent<UIInput>();
                    if (input == null)
                        return "no UIInput at " + parts[1] + "\n";
                    input.value = parts.Length > 2 ? parts[2] : "";
                }
                return "ok\n";
            default:
                return "commands: type <path> <text> | click <path> | screen | quit\n";
        }
    }

    public static GameObject FindByPath(string path)
    {
        var names = path.Trim('/').Split(new[] { '/' }, 2);
        foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.name == names[0]))
        {
            var found = names.Length == 1 ? root : root.Find(names[1]);
            if (found != null && found.gameObject.activeInHierarchy)
                return found.gameObject;
        }
        return null;
    }

    public static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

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
        foreach (var button in UnityEngine.Object.FindObjectsOfType<UIButton>())
            text.AppendLine("button " + PathOf(button.transform));
        // Other objects that take a click themselves (a game script with an OnClick of its own).
        foreach (var clickable in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.GetComponent<UIButton>() == null
            && b.GetType().Assembly == typeof(EngineCreater).Assembly
            && b.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null))
            text.AppendLine("button " + PathOf(clickable.transform) + " (" + clickable.GetType().Name + ")");
        return text.ToString();
    }
}
