/*
 * Runs the example's scenes through Engine.Step and direct message sends, then checks printed
 * output, positions, counts and static game values. GameRound replays Example.Main against
 * captured console text; the other tests build GameScene themselves and fake clicks and contacts.
 * Touch delivers one side of a contact only, so a test sends both sides when both should react.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Object;

// One class: the engine's state is static.
public class GameTests
{
    /// <summary>
    /// xUnit makes an instance per test, so each starts from an empty scene; Time.time,
    /// SceneManager.loading and GameManager's statics still carry over.
    /// </summary>
    public GameTests() => Engine.scene.Clear();

    static void Touch(GameObject go, string other) => go.SendMessage("OnTriggerEnter2D", GameObject.Find(other).GetComponent<Collider2D>());

    /// <summary>
    /// Gives one GameObject per active component, in scene order.
    /// </summary>
    static GameObject[] All<T>() => FindObjectsOfType<T>().Select(c => (c as Component).gameObject).ToArray();

    // The example's run: menu label, navigation, the round to hp 0, music, Quit.
    [Fact]
    public void GameRound()
    {
        (GameManager.score, GameManager.hp) = (7, -5);
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        Example.Main();
        var text = output.ToString();
        // The preset score appears on both menu labels, and HowTo, which has no Text, prints an
        // empty line.
        Assert.StartsWith("Scene MainMenu\nScore: 7\nScene HowTo\n\nScene MainMenu\nScore: 7\nScene GameScene\n", text);
        Assert.EndsWith($"Scene MainMenu\nScore: {GameManager.score}, hp 0, music kept: True\nQuit: True\n", text);
    }

    // Spawning (the timer restarts: boats 2-10 are at x 0) and boats.
    [Fact]
    public void Boats()
    {
        Example.GameScene();
        Engine.Step(1);
        Assert.Empty(All<Boat>());
        // The first boat appears between 1 and 2 s, at the spawner's x 8, with y within 0.4 of -3.
        Engine.Step(1);
        var at = All<Boat>()[0].transform.position;
        Assert.Equal(8, at.x);
        Assert.InRange(at.y, -3.4f, -2.6f);
        Assert.InRange(at.z, -1, 0);
        GameObject.Find("BoatSpawner").transform.position = new Vector3(0, 1.5f, 0);
        for (int i = 0; i < 9; i++) Engine.Step(2);
        // A zero step runs Start and Update without moving bodies.
        Engine.Step(0);
        var boats = All<Boat>();
        Assert.All(boats.Skip(1), b => Assert.InRange(b.transform.position.z, -0.6f, -0.2f));
        Assert.InRange(boats[0].GetComponent<Rigidbody2D>().velocity.x, -2, -1);
        Assert.InRange(boats[1].GetComponent<Rigidbody2D>().velocity.x, 1, 2);
        Touch(boats[0], "BoxTrigger");
        Touch(boats[0], "SupplyBox");
        Assert.Equal(1, boats[0].GetComponent<ParticleSystem>().played);
        boats[0].SendMessage("OnBecameInvisible");
        // OnBecameInvisible removes one of the ten boats.
        Assert.Equal(9, All<Boat>().Length);
    }

    // Parachutes, supply boxes and hearts.
    [Fact]
    public void SupplyBoxes()
    {
        GameManager.score = 5;
        Example.GameScene();
        Engine.Step(2);
        var boxes = All<SupplyBox>();
        var parachute = boxes[0].transform.parent.gameObject;
        // Starting at x -6, the parachute has moved 0.4 to 1 in 2 s, matching the example's speeds
        // of 0.2 to 0.5.
        Assert.InRange(parachute.transform.position.x, -5.6f, -5);
        boxes[0].SendMessage("OnMouseDown");
        Assert.Equal("ParaAnim", parachute.GetComponent<Animator>().played);
        parachute.SendMessage("AnimEvent");
        Assert.Equal(0, parachute.GetComponent<SpriteRenderer>().color.a);
        Touch(boxes[0], "Boat");
        Touch(boxes[0], "BoxTrigger");
        Engine.Step(1);
        Assert.Equal("Score: 1", GameObject.Find("Score").GetComponent<Text>().text);
        Assert.Equal(1, parachute.GetComponent<AudioSource>().played);
        Touch(boxes[1], "SupplyBox");
        Touch(boxes[1], "BoxTrigger");
        Assert.Equal(5, GameManager.hp);
        Engine.Step(0);
        Assert.Equal("Heart 5", All<HpUI>().Last().name);
        // Unclicked, the third box keeps its y of 2.5: it has zero gravity and no velocity, and
        // its parent's moves don't carry it.
        Assert.Equal(2.5f, boxes[2].transform.position.y);
        boxes[2].transform.parent.gameObject.SendMessage("OnBecameInvisible");
        Assert.Empty(All<SupplyBox>());
        var box = Example.AddParachute(0);
        Engine.Step(0);
        box.SendMessage("OnMouseDown");
        Engine.Step(1.5f);
        Engine.Step(1.5f);
        Assert.Equal(4, GameManager.hp);
        Assert.Empty(All<SupplyBox>());
    }

    [Fact]
    public void Sea()
    {
        Example.GameScene();
        var sea = GameObject.Find("Sea");
        var material = sea.GetComponent<Renderer>().material;
        material.SetTextureOffset("_MainTex", new Vector2(0.9f, 0.7f));
        // Time.time is preset so this step ends at 15 s.
        Time.time = 14.5f;
        Engine.Step(0.5f);
        Assert.Equal(new Vector2(0.5f, 0.7f), material.GetTextureOffset("_MainTex"));
        // SetActive(false) sends OnDisable to the scroller before the check.
        sea.SetActive(false);
        Assert.Equal(new Vector2(0.9f, 0.7f), material.GetTextureOffset("_MainTex"));
    }
}
