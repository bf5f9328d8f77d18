using System;
using System.Globalization;
using System.Linq;
using Facebook.Unity;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the game as the engine would, then reads typed commands, one a line, until
/// the end of input. README lists the commands.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>Does one typed command: the user's input, the physics engine's part, or a look at the game.</summary>
    public static void Run(string line)
    {
        var args = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (args.Length == 0 || args[0].StartsWith("#"))
            return;
        try
        {
            switch (args[0])
            {
                case "press":
                    var button = Find(args[1]).GetComponent<Button>();
                    if (Usable(button)) button.onClick.Invoke();
                    break;
                case "toggle":
                    var toggle = Find(args[1]).GetComponent<Toggle>();
                    if (Usable(toggle)) toggle.isOn = args[2] == "on";
                    break;
                case "slider":
                    Find(args[1]).GetComponent<Slider>().value = Number(args[2]);
                    break;
                case "stick":
                    Input.axes["Horizontal"] = Number(args[1]);
                    Input.axes["Vertical"] = Number(args[2]);
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(args[1]), Number(args[2]), 0);
                    break;
                case "place":
                    Find(args[1]).transform.position = new Vector3(Number(args[2]), Number(args[3]), args.Length > 4 ? Number(args[4]) : 0);
                    break;
                case "collide":
                    Find(args[1]).SendMessage("OnCollisionEnter2D", new Collision2D());
                    break;
                case "finish":
                    Find("Player").SendMessage("OnTriggerEnter", UnityEngine.Object.FindObjectOfType<TrackerPassed>().GetComponent<Collider>());
                    break;
                case "wait":
                    Engine.Run(Number(args[1]));
                    break;
                case "cancel":
                    FB.cancelNext = true;
                    break;
                case "push":
                    OneSignal.Open(args[1]);
                    break;
                case "pay":
                    var pay = Find("Pay").GetComponent<Pay>();
                    pay.Type("Product: ", args[1]);
                    pay.Press("Call Pay");
                    break;
                case "show":
                    Show(Find(args[1]));
                    break;
                default:
                    Console.WriteLine("Unknown command: " + args[0]);
                    break;
            }
        }
        catch (Exception e) when (e is NullReferenceException || e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine("Cannot do: " + line);
        }
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new NullReferenceException();
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>Only a shown, interactable control takes a press.</summary>
    static bool Usable(Selectable control)
    {
        bool usable = control.gameObject.activeInHierarchy && control.interactable;
        if (!usable) Console.WriteLine(control.name + " is not shown or not interactable");
        return usable;
    }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + ": active " + go.activeInHierarchy + ", position " + go.transform.position + ", rotation " + go.transform.rotation);
        foreach (var c in go.GetComponents<Component>())
        {
            string state =
                c is Text text ? "text \"" + text.text + "\"" :
                c is Image image ? "sprite " + image.sprite?.name + ", enabled " + image.enabled :
                c is SpriteRenderer renderer ? "sprite " + renderer.sprite?.name :
                c is Toggle toggle ? "on " + toggle.isOn + ", interactable " + toggle.interactable :
                c is Selectable selectable ? "interactable " + selectable.interactable :
                c is CanvasGroup group ? "alpha " + group.alpha.ToString("F2", CultureInfo.InvariantCulture) :
                c is AudioSource audio ? "clip " + audio.clip?.name + ", playing " + audio.isPlaying + ", last played once " + audio.lastOneShot?.name :
                c is ConfigurableJoint joint ? "target rotation " + joint.targetRotation + ", target position " + joint.targetPosition : null;
            if (state != null) Console.WriteLine("  " + c.GetType().Name + ": " + state);
        }
    }
}
