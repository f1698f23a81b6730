/*
 * Creates a scene's objects by name: "Menu" and "SampleScene" each get their builder, and any
 * other name builds nothing. A GameObject joins Engine.objects when it is constructed, so creating
 * it is enough to place it in the loaded scene. Menu wires three look buttons to the play object's
 * click script. Level lays the level out along z with Box, which sets each object's tag, position
 * and collider size.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes that the scripts name, with the objects that they look up or touch; art and
/// sound are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        if (name == "Menu")
        {
            Menu();
        }
        if (name == "SampleScene")
        {
            Level();
        }
    }

    static void Menu()
    {
        new GameObject("SFXSelect").AddComponent<AudioSource>();
        new GameObject("SFXSelect2").AddComponent<AudioSource>();
        var play = new GameObject("play");
        play.AddComponent<RawImage>();
        var menu = play.AddComponent<click>();
        for (int i = 1; i <= 3; i++)
        {
            // The button is declared inside the loop, so each listener captures its own button;
            // ball2, for example, gets tag b2.
            var button = new GameObject("ball" + i) { tag = "b" + i };
            button.AddComponent<Image>();
            button.AddComponent<Button>().onClick.AddListener(() => menu.ButtonHandle(button));
        }
    }

    // A strip of ground along z with the items in a row, a switch before each of three gaps that
    // its platform fills, and the goal at the end before a wall.
    static void Level()
    {
        var ball = Box("ball", "Untagged", new Vector3(0, 1, 0), new Vector3(1, 1, 1));
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<MeshRenderer>().material.name = "default";
        var player = ball.AddComponent<moveNeu>();
        player.speed = 5;
        player.jumpForce = 5;
        player.rub = new Material { name = "rub" };
        player.pl2 = new Material { name = "pl2" };
        player.pl3 = new Material { name = "pl3" };
        foreach (var name in new[] { "collected", "currentTime", "bestTime" })
        {
            new GameObject(name).AddComponent<TMP_Text>().text = name == "collected" ? "Collected: 0 / 30" : "";
        }
        foreach (var name in new[] { "SFXItem", "track", "switchsound", "win" })
        {
            new GameObject(name).AddComponent<AudioSource>();
        }
        GameObject.Find("track").GetComponent<AudioSource>().Play();
        new GameObject("camera").AddComponent<CameraFollow>().offset = new Vector3(0, 2, -5);
        var dust = new GameObject("dust");
        dust.AddComponent<ParticleSystem>();
        dust.AddComponent<dustmove>();

        float from = -3;
        for (int i = 1; i <= 4; i++)
        {
            // Ground ends 1.5 before each platform centre at z 10, 20 and 30, the last piece at
            // 36, and from restarts 3 further on: for i=1, -3 to 8.5 gives a piece centred at 2.75
            // and 11.5 long, d1 covers 8.5 to 11.5, and the next piece starts at 11.5.
            float to = i < 4 ? 10 * i - 1.5f : 36;
            Box("ground", "ground", new Vector3(0, 0, (from + to) / 2), new Vector3(3, 1, to - from));
            if (i < 4)
            {
                Box("d" + i, "ground", new Vector3(0, 0, 10 * i), new Vector3(3, 1, 3));
                // A centre of 0.75 and a height of 0.5 put the switch from y 0.5 to 1, resting on
                // the ground's top face.
                var button = Box("s" + i, "switch", new Vector3(0, 0.75f, 10 * i - 5), new Vector3(1, 0.5f, 1));
                button.GetComponent<BoxCollider>().isTrigger = true;
                button.AddComponent<Renderer>();
                button.AddComponent<switchHandle>();
            }
            from = to + 3;
        }
        for (int i = 1; i <= 30; i++)
        {
            // Items start at z 1, one unit apart at the ball's height, so rolling forward from z 0
            // meets item1 first.
            var item = Box("item" + i, "item", new Vector3(0, 1, i), new Vector3(1, 1, 1));
            item.GetComponent<BoxCollider>().isTrigger = true;
            item.AddComponent<Renderer>();
            item.AddComponent<ParticleSystem>();
            item.AddComponent<itemHandle>();
        }
        // The goal spans z 36 to 40 straight after the last ground piece; the wall behind it spans
        // 40 to 41.
        Box("goal", "ende", new Vector3(0, 0, 38), new Vector3(3, 1, 4));
        Box("wall", "Untagged", new Vector3(0, 1, 40.5f), new Vector3(3, 3, 1));
    }

    static GameObject Box(string name, string tag, Vector3 position, Vector3 size)
    {
        var box = new GameObject(name) { tag = tag };
        box.transform.position = position;
        box.AddComponent<BoxCollider>().size = size;
        return box;
    }
}
