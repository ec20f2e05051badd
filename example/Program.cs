/*
 * Entry point of a console harness. It registers the four scene builders under names, loads the
 * slot scene, then reads commands from standard input a line at a time until end of input, quit or
 * PlayerLoop.QuitRequested. Each command either finds the first active object with the given name
 * among PlayerLoop.Objects and acts on its Button, InputField or Text, or it advances time, prints
 * visible texts, presses the mouse or switches scenes. Command writes its messages to the
 * TextWriter it is given rather than to the console.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part. Builds each scene, runs the frames and takes typed commands, one a
/// line: click NAME, type NAME TEXT, wait SECONDS, show, mouse, scene NAME, quit.
/// </summary>
public static class Program
{
    public static void RegisterScenes()
    {
        PlayerLoop.RegisterScene("slot", SlotScene.Build);
        PlayerLoop.RegisterScene("benchy", OtherScenes.BuildBenchy);
        PlayerLoop.RegisterScene("tmpro", OtherScenes.BuildTmpro);
        PlayerLoop.RegisterScene("effects", OtherScenes.BuildEffects);
    }

    static void Main()
    {
        RegisterScenes();
        LoadScene("slot");
        string line;
        // QuitRequested is checked before ReadLine, so a quit raised while the previous command
        // ran ends the loop without waiting for another line.
        while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Command(line, Console.Out))
                break;
        }
    }

    static void LoadScene(string name)
    {
        PlayerLoop.LoadScene(name);
        // One frame, so that every Start has run before the first command.
        PlayerLoop.Step();
    }

    /// <summary>
    /// Runs one command line; false for quit.
    /// </summary>
    public static bool Command(string line, TextWriter output)
    {
        // The line splits into at most three parts, and the third keeps its inner spaces: "type
        // Email a b" gives type, Email and "a b". Repeated spaces are dropped, so a blank line
        // gives no words.
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        string name = words.Length > 1 ? words[1] : string.Empty;
        // Only objects active in hierarchy match, and the first in PlayerLoop.Objects wins when
        // several share a name. With no match, target is null, which Unity's bool test treats as
        // false.
        var target = PlayerLoop.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        switch (words[0])
        {
            case "click":
                var button = target ? target.GetComponent<Button>() : null;
                // onClick.Invoke calls the listeners without checking interactable, so that check
                // is made here.
                if (button == null)
                    output.WriteLine("no active button " + name);
                else if (!button.interactable)
                    output.WriteLine(name + " is not interactable");
                else
                    button.onClick.Invoke();
                break;
            case "type":
                string text = words.Length > 2 ? words[2] : string.Empty;
                if (target && target.GetComponent<InputField>() != null)
                    target.GetComponent<InputField>().text = text;
                else if (target && target.GetComponent<Text>() != null)
                    target.GetComponent<Text>().text = text;
                else
                    output.WriteLine("no active text field " + name);
                break;
            case "wait":
                // The seconds come from the name slot and are parsed with the invariant culture,
                // so 0.5 always reads the same. A non-number makes float.Parse throw out of
                // Command.
                PlayerLoop.Run(float.Parse(name, System.Globalization.CultureInfo.InvariantCulture), true);
                break;
            case "show":
                foreach (var o in PlayerLoop.Objects.Where(o => o.activeInHierarchy))
                {
                    if (o.GetComponent<Text>() != null)
                        output.WriteLine(o.name + ": " + o.GetComponent<Text>().text);
                    if (o.GetComponent<TMP_Text>() != null)
                        output.WriteLine(o.name + ": " + o.GetComponent<TMP_Text>().text);
                    if (o.GetComponent<TextMesh>() != null)
                        output.WriteLine(o.name + ": " + o.GetComponent<TextMesh>().text);
                }
                foreach (var label in PlayerLoop.GuiLabels)
                    output.WriteLine(label);
                break;
            case "mouse":
                PlayerLoop.PressMouse();
                break;
            case "scene":
                LoadScene(name);
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command " + words[0]);
                break;
        }
        // Any command that leads to a quit request ends the loop, not only quit itself.
        return !PlayerLoop.QuitRequested;
    }
}
