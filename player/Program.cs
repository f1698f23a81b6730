/*
 * Runs the game from typed commands: Start points the engine's scene building at Scenes.Build,
 * echoing each scene name, and loads the menu, then Main hands each console line to Command until
 * input ends. An exception from a line is printed as its message and reading goes on. Pointer
 * commands look up their target among all loaded objects and call its handlers inside one frame of
 * Engine.Run.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: loads the menu, then plays the scenes from commands typed one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    public static void Start()
    {
        Engine.buildScene = name =>
        {
            Console.WriteLine("scene " + name);
            Scenes.Build(name);
        };
        Engine.Load("Menu");
    }

    public static void Command(string line)
    {
        // Repeated spaces count as one separator, and a blank line gives no words, so it reaches
        // the null case.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // An unknown name or a missing second word leaves target null, which the pointer commands
        // then dereference and throw on.
        var target = words.Length > 1 ? Engine.objects.Find(o => o.name == words[1]) : null;
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            // Pointer events reach the handlers of the object in the next frame.
            case "click":
                Point<IPointerClickHandler>(target, h => h.OnPointerClick(new PointerEventData()));
                break;
            case "enter":
                Point<IPointerEnterHandler>(target, h => h.OnPointerEnter(new PointerEventData()));
                break;
            case "exit":
                Point<IPointerExitHandler>(target, h => h.OnPointerExit(new PointerEventData()));
                break;
            case "frames":
                // Keys are matched to KeyCode ignoring case and held through every frame, so
                // "frames 5 a w" holds A and W for five frames.
                Engine.Run(int.Parse(words[1]), words.Skip(2).Select(k => Enum.Parse<KeyCode>(k, true)).ToArray());
                break;
            case "show":
                foreach (var name in words.Skip(1))
                {
                    Console.WriteLine(Show(name));
                }
                break;
            default:
                Console.WriteLine("commands: click NAME, enter NAME, exit NAME, frames N [KEY...], show NAME...");
                break;
        }
    }

    static void Point<T>(GameObject target, Action<T> handle)
    {
        var handlers = target.GetComponents<T>();
        Engine.Run(1, new KeyCode[0], () => Array.ForEach(handlers, handle));
    }

    static string Show(string name)
    {
        // Searches inactive objects as well, so a hidden object reports active False instead of
        // none.
        var o = Engine.objects.Find(g => g.name == name);
        if (o == null)
        {
            return name + ": none";
        }
        var text = $"{name}: active {o.activeSelf}, position {o.transform.position}";
        // TMP_Text is also a Graphic, so a text object lists both its text and its colour.
        if (o.GetComponent<TMP_Text>() is TMP_Text t) text += ", text " + t.text;
        if (o.GetComponent<Graphic>() is Graphic g) text += ", color " + g.color;
        if (o.GetComponent<Renderer>() is Renderer r) text += $", material {r.material.name} {r.material.color}, shown {r.enabled}";
        if (o.GetComponent<AudioSource>() is AudioSource a) text += ", playing " + a.isPlaying;
        if (o.GetComponent<ParticleSystem>() is ParticleSystem p) text += ", emitting " + p.isEmitting;
        return text;
    }
}
