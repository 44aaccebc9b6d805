// The engine's part: builds scenes, runs frames, delivers clicks and contacts.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.Console;
using static System.MathF;
using static UnityEngine.Object;

/// <summary>
/// Scene builders are public static methods named after their scenes, so Load finds them by
/// reflection; Main and Play then drive a whole run and print what happens.
/// </summary>
public static class Example
{
    // Builds the scene asked for by its builder's name.
    public static void Load()
    {
        WriteLine("Scene " + SceneManager.loading);
        // GetMethod sees public methods only, so the name must match a builder such as MainMenu,
        // HowTo or GameScene; Load needs a LoadScene first, since a null name makes GetMethod
        // throw.
        typeof(Example).GetMethod(SceneManager.loading).Invoke(null, null);
        // Resetting the name lets Play's loop notice the next LoadScene request; left set, Play
        // would stop at once.
        SceneManager.loading = null;
    }

    public static void MainMenu()
    {
        new GameObject("Music").AddComponent<StaticGameSound>();
        HowTo().Set("scoreTxt", new GameObject("Score").AddComponent<Text>());
    }

    /// <summary>
    /// HowTo adds no Text, so Label gives null there and Main prints an empty line for that scene.
    /// </summary>
    public static MenuManager HowTo() => new GameObject("Menu").AddComponent<MenuManager>();

    public static void GameScene()
    {
        for (int slot = 1; slot <= 6; slot++) new GameObject("Heart " + slot).AddComponent<HpUI>().Set("hpSlot", slot);
        new GameObject("Sea").AddComponent<Renderer>().gameObject.AddComponent<OffsetScroller>().scrollSpeed = 0.1f;
        // The boat prefab takes no part in frames.
        var boat = new GameObject("Boat") { tag = "Boat" };
        Engine.scene.Remove(boat);
        boat.AddComponent<Rigidbody2D>().gravityScale = 0;
        boat.AddComponent<Collider2D>();
        boat.AddComponent<Boat>().Set("boatMinSpeed", 1f).Set("boatMaxSpeed", 2f).Set("thanks", boat.AddComponent<ParticleSystem>());
        var spawner = new GameObject("BoatSpawner").AddComponent<BoatSpawner>().Set("boatPrefab", boat.transform).Set("spawnInterval", 1.5f);
        spawner.transform.position = new Vector3(8, -3, 0);
        new GameObject("BoxTrigger").AddComponent<Collider2D>();
        for (int x = -6; x < 6; x += 4) AddParachute(x);
        new GameObject("GameManager").AddComponent<GameManager>().Set("scoreText", new GameObject("Score").AddComponent<Text>());
    }

    public static GameObject AddParachute(float x)
    {
        var parachute = new GameObject("Parachute");
        parachute.transform.position = new Vector3(x, 3, 0);
        parachute.AddComponent<SpriteRenderer>();
        parachute.AddComponent<Animator>();
        parachute.AddComponent<AudioSource>();
        parachute.AddComponent<Parachute>().Set("boxMinSpeed", 0.2f).Set("boxMaxSpeed", 0.5f);
        var box = new GameObject("SupplyBox") { tag = "SupplyBox" };
        box.AddComponent<Rigidbody2D>().gravityScale = 0;
        box.AddComponent<Collider2D>();
        // The parent link lets Destroy remove the box with its parachute and lets
        // GetComponentInParent reach the parachute's AudioSource; it does not move the box, so the
        // box's position is set on its own, half a unit below the canopy.
        box.transform.parent = parachute.transform;
        box.transform.position = new Vector3(x, 2.5f, 0);
        box.AddComponent<SupplyBox>();
        return box;
    }

    static string Label() => FindObjectsOfType<Text>().FirstOrDefault()?.text;

    public static void Main()
    {
        SceneManager.LoadScene("MainMenu");
        Load();
        foreach (var button in new[] { "HowTo", "ToMainMenu", "PlayGame" })
        {
            // Each step runs Start and Update so the menu can write its label before it is
            // printed; by the test's output the three buttons lead to HowTo, MainMenu and
            // GameScene in turn.
            Engine.Step(0.05f);
            WriteLine(Label());
            FindObjectsOfType<MenuManager>()[0].gameObject.SendMessage(button);
            Load();
        }
        Play();
        Load();
        Engine.Step(0.05f);
        WriteLine($"{Label()}, hp {GameManager.hp}, music kept: {FindObjectsOfType<StaticGameSound>().Single() == StaticGameSound.thisInstance}");
        FindObjectsOfType<MenuManager>()[0].QuitGame();
        WriteLine("Quit: " + Application.quitRequested);
    }

    // One game, a click every two seconds, until the scripts load MainMenu.
    static void Play()
    {
        var boats = new HashSet<GameObject>();
        // At 0.05 s a frame, the 9999-frame cap ends, after about 500 s of game time, a round that
        // never loads a scene.
        for (int frame = 1; SceneManager.loading == null && frame < 9999; frame++)
        {
            // Every 40th frame, 2 s of game time, clicks the first box whose gravityScale is still
            // 0, then sends AnimEvent, which no Animator here raises on its own.
            if (frame % 40 == 0)
            {
                var box = FindObjectsOfType<SupplyBox>().First(b => b.GetComponent<Rigidbody2D>().gravityScale == 0);
                var parachute = box.transform.parent.gameObject;
                box.gameObject.SendMessage("OnMouseDown");
                parachute.SendMessage("AnimEvent");
                WriteLine($"{Label()}, hp {GameManager.hp}, hearts {FindObjectsOfType<HpUI>().Length}, sea {GameObject.Find("Sea").GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x:0.00}"
                    + $"\nClick: gravity {box.GetComponent<Rigidbody2D>().gravityScale}, {parachute.GetComponent<Animator>().played}, canopy alpha {parachute.GetComponent<SpriteRenderer>().color.a}");
                AddParachute(Random.Range(-7f, 7f));
            }
            Engine.Step(0.05f);
            // The scene is copied because the messages below can destroy objects and change the
            // list.
            foreach (var go in Engine.scene.ToArray())
            {
                var at = go.transform.position;
                // A body without Rigidbody2D gives null and fails the pattern; HashSet.Add is
                // false for a body already seen, so each moving body is printed once.
                if (go.GetComponent<Rigidbody2D>()?.velocity.x is float speed && speed != 0 && boats.Add(go))
                    WriteLine($"Boat at y {at.y:0.00}, z {at.z:0.00}, velocity {speed:0.00}");
                if (Abs(at.x) > 9)
                {
                    go.SendMessage("OnBecameInvisible");
                    WriteLine($"{go.name} left the view, destroyed: {!Engine.scene.Contains(go)}");
                }
                // Only live supply boxes look for a hit: first a boat within Manhattan distance 1,
                // e.g. box (2, -3.2) and boat (2.5, -3) give 0.5 + 0.2 = 0.7, else BoxTrigger when
                // the box is below y -4.5 with |x| under 6.
                var hit = !go.CompareTag("SupplyBox") || !Engine.scene.Contains(go) ? null
                    : Engine.scene.Find(g => g.CompareTag("Boat") && Abs(g.transform.position.x - at.x) + Abs(g.transform.position.y - at.y) < 1)
                    ?? (at.y < -4.5f && Abs(at.x) < 6 ? GameObject.Find("BoxTrigger") : null);
                if (hit == null) continue;
                go.SendMessage("OnTriggerEnter2D", hit.GetComponent<Collider2D>());
                hit.SendMessage("OnTriggerEnter2D", go.GetComponent<Collider2D>());
                // BoxTrigger has no ParticleSystem, so thanks shows 0; the box has no AudioSource,
                // so GetComponentInParent climbs to its parachute's.
                WriteLine($"Box reaches {hit.name}: thanks {hit.GetComponent<ParticleSystem>()?.played ?? 0}, box sound {go.transform.GetComponentInParent<AudioSource>().played}");
            }
        }
    }
}
