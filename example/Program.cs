// The Unity editor's part: the prefabs and the two scenes, played from typed commands.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Setup();
        SceneManager.LoadScene("Main_menu");
        // Reads commands until input ends: a number runs that many seconds, "space" or "r" presses
        // that key, and any other line, such as PlayGame, is sent as a message to every component
        // in play.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // For example "0.5" runs Math.Round(0.5 / 0.02) = 25 fixed steps.
            if (float.TryParse(line, out float seconds))
                Engine.Run(seconds);
            else if (line == "space" || line == "r")
                InputAction.Press(line);
            else
                Engine.Click(line);
            // After each command, prints every active object with its position and, for text
            // objects, the text; other objects get an empty last field.
            foreach (GameObject shown in Engine.objects.FindAll(o => o.activeSelf))
                Console.WriteLine(shown.name + " " + shown.transform.position + " " + shown.GetComponent<TextMeshProUGUI>()?.text);
        }
    }

    public static void Setup()
    {
        // None of these prefabs goes to Engine.Add, so they stay out of play as templates; each
        // pipe collider is offset by half its height, so Pipe up reaches 10 above its position and
        // Pipe down 10 below.
        GameObject player = Box("Player", 0, 0, 0.5f, 0.5f), pipeUp = Box("Pipe up", 0, 0, 1, 10, 5), pipeDown = Box("Pipe down", 0, 0, 1, 10, -5), pipeHolder = new GameObject("Pipe holder");
        pipeUp.tag = pipeDown.tag = "Pipe";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        Set(player.AddComponent<PlayerMovement>(), "jumpForce", 3f, "maxVelocity", 2f);
        Set(pipeHolder.AddComponent<PipeSpawning>(), "speed", 0.05f, "spawnDelay", 2.4f, "spawnX1", 8f, "spawnX2", 8f, "pipeUpPrefab", pipeUp, "pipeDownPrefab", pipeDown);
        Set(player.AddComponent<PlayerCollision>(), "pipeHolder", pipeHolder);
        // Scenes are indexed in the order added, Main_menu 0 and Gameplay 1; each load reruns the
        // builder after removing the objects not kept.
        Engine.scenes.Add(("Main_menu", () =>
        {
            Engine.Add(Set(new GameObject("Game manager").AddComponent<GameplayManager>(), "player", player));
            Engine.Add(new GameObject("Play button").AddComponent<MainMenuController>().gameObject);
        }));
        Engine.scenes.Add(("Gameplay", () =>
        {
            // Instantiate puts the clone into play itself, so it needs no Engine.Add here.
            GameObject.Instantiate(pipeHolder, new Vector2(), Quaternion.identity);
            Engine.Add(Box("Score trigger", 0, 7, 0.2f, 20).AddComponent<score_trigger>().gameObject);
            Engine.Add(Box("Pipe collector", -5, 7, 1, 20).AddComponent<PipeCollection>().gameObject);
            Engine.Add(Box("Ground", 0, -4, 30, 1));
            // Text adds the three texts to play before Canvas is added, so they already exist when
            // UI_Controller gets its messages.
            Engine.Add(Set(new GameObject("Canvas").AddComponent<UI_Controller>(), "pausedText", Text("Paused text", false),
                "scoreObj", Text("Score text", true), "deadObj", Text("Dead text", false)));
        }));
    }

    /// <summary>
    /// Writes name and value pairs into non-public instance fields of the component's type; an
    /// unknown name makes GetField return null and throws, and a missing last value throws.
    /// </summary>
    static GameObject Set(Component target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
            target.GetType().GetField((string)fields[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, fields[i + 1]);
        return target.gameObject;
    }

    static GameObject Box(string name, float x, float y, float width, float height, float offset = 0)
    {
        GameObject box = new GameObject(name);
        box.transform.position = new Vector2(x, y);
        Collider2D collider = box.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.offset = new Vector2(0, offset);
        return box;
    }

    static GameObject Text(string name, bool active)
    {
        GameObject shown = new GameObject(name);
        shown.AddComponent<TextMeshProUGUI>();
        shown.SetActive(active);
        Engine.Add(shown);
        return shown;
    }
}
