// The engine's part, on the stand-in in stubs/: builds SampleScene from the scripts in src/, then
// reads a line per run of frames (the keys held and an optional count) and prints the state.
using System;
using System.Linq;
using TMPro;
using UnityEngine;

public static class SampleScene
{
    /// <summary>
    /// Each Build refills these, so after a reload they point at the new scene's objects; State and
    /// the tests read them.
    /// </summary>
    public static GameObject player, guard, camera, winner, loser, pauseMenu;
    public static TextMeshProUGUI[] labels;

    /// <summary>Registers the builder as "SampleScene", so a restart reloads it, and builds it.</summary>
    public static void Load()
    {
        Engine.scenes["SampleScene"] = Build;
        Engine.Load("SampleScene");
    }

    /// <summary>
    /// The panels and labels are built first because the inventory, the guard's detector and Pause
    /// are handed them further down.
    /// </summary>
    private static void Build()
    {
        winner = Hidden();
        loser = Hidden();
        pauseMenu = Hidden();
        string[] names = { "Fire", "Electricity", "Drill" };
        labels = new TextMeshProUGUI[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            labels[i] = new GameObject().AddComponent<TextMeshProUGUI>();
            labels[i].text = names[i];
            // Pickups sit on y 0 at x 2, 4 and 6 (2 * i + 2 for i from 0 to 2), each tagged with
            // its label's text and holding a collider of the default radius 0.5.
            GameObject item = At(2 * i + 2, 0);
            item.tag = names[i];
            item.AddComponent<Collider>();
        }

        player = Body(0, 0);
        player.tag = "Player";
        player.AddComponent<PlayerMovement>();
        PlayerInventory inventory = player.AddComponent<PlayerInventory>();
        // The inventory gets the same label array, so any text it changes shows up in State.
        inventory.items = labels;
        inventory.winner = winner;

        // The guard ends up with two colliders: the solid one from Body, radius 0.5, and the sight
        // trigger below, radius 2.
        guard = Body(-3, 4);
        Collider sight = guard.AddComponent<Collider>();
        sight.isTrigger = true;
        sight.radius = 2;
        NPCMovement patrol = guard.AddComponent<NPCMovement>();
        patrol.speed = 2;
        // The guard starts on the first of these two waypoints; they are bare objects with no
        // collider.
        patrol.waypoint = new[] { At(-3, 4).transform, At(3, 4).transform };
        guard.AddComponent<DetectPlayer>().loser = loser;
        guard.AddComponent<SpriteController>();

        camera = At(0, 0, -10);
        camera.AddComponent<FollowPlayer>().player = player.transform;
        new GameObject().AddComponent<Pause>().pauseMenuUI = pauseMenu;
    }

    private static GameObject At(float x, float y, float z = 0)
    {
        GameObject gameObject = new GameObject();
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    private static GameObject Body(float x, float y)
    {
        GameObject gameObject = At(x, y);
        gameObject.AddComponent<Rigidbody>();
        gameObject.AddComponent<SpriteRenderer>();
        gameObject.AddComponent<Animator>();
        gameObject.AddComponent<Collider>();
        return gameObject;
    }

    private static GameObject Hidden()
    {
        GameObject gameObject = new GameObject();
        // These have no scripts and report activeSelf false in State until a script shows them.
        gameObject.SetActive(false);
        return gameObject;
    }

    private static string Place(GameObject gameObject) =>
        $"{gameObject.transform.position.x:0.00},{gameObject.transform.position.y:0.00},{gameObject.transform.position.z}";

    private static bool Flipped(GameObject gameObject) => gameObject.GetComponent<SpriteRenderer>().flipX;

    public static string State() =>
        $"player {Place(player)} flipX={Flipped(player)} | camera {Place(camera)} | guard {Place(guard)} flipX={Flipped(guard)} scale={guard.transform.localScale.x} | " +
        $"{string.Join(" ", labels.Select(label => label.text))} | winner {winner.activeSelf} loser {loser.activeSelf} pause {pauseMenu.activeSelf} | timeScale {Time.timeScale}";
}

public static class Program
{
    public static void Main()
    {
        SampleScene.Load();
        Console.WriteLine(SampleScene.State());
        // Stops at end of input; an empty line plays one frame with no keys held.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // The last word is the frame count when it parses as an integer, else one frame is
            // played: "d w 10" plays ten frames with d and w held, and "0" plays none and prints
            // the state again.
            int frames = words.Length > 0 && int.TryParse(words[^1], out int count) ? count : 1;
            // Every integer word is dropped from the keys, so "5 d" runs one frame with only d
            // held.
            string[] keys = words.Where(word => !int.TryParse(word, out _)).ToArray();
            for (int i = 0; i < frames; i++) Engine.Frame(keys);
            Console.WriteLine(SampleScene.State());
        }
    }
}
