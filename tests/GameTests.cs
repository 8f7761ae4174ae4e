/*
 * Checks the game by driving Engine directly: the static constructor builds the prefabs and scenes
 * once, and xUnit's per-test constructor loads the main menu and clicks PlayGame, so each test
 * starts right after PlayGame on a freshly loaded menu. Tests advance time with Engine.Run, press
 * keys with InputAction.Press and call buttons with Engine.Click, then look objects up by name in
 * Engine.objects, where the bird is the Player prefab's clone.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    static GameTests() => Program.Setup();

    public GameTests()
    {
        SceneManager.LoadScene("Main_menu");
        Engine.Click("PlayGame");
    }

    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
    static GameObject Bird => Find("Player(Clone)");
    static string Score => Find("Score text").GetComponent<TextMeshProUGUI>().text;

    [Fact]
    public void PlaySpawnsOneBirdAlsoAfterHome()
    {
        Assert.Equal(new Vector3(1.3363335f, -2.5844202f, 0), Bird.transform.position);
        Engine.Click("HomeButton");
        Assert.Equal("Main_menu", SceneManager.GetActiveScene().name);
        Engine.Click("PlayGame");
        Assert.Single(Engine.objects, o => o.name == "Player(Clone)");
    }

    [Fact]
    public void SpaceFlaps()
    {
        InputAction.Press("space");
        Engine.Run(0.02f);
        Animator animator = Bird.GetComponent<Animator>();
        Assert.Equal((2f, true), (Bird.GetComponent<Rigidbody2D>().velocity.y, animator.GetBool("Flapping")));
        Engine.Run(1);
        Assert.False(animator.GetBool("Flapping"));
    }

    [Fact]
    public void PipesSpawnMoveScoreOnceAndAreCollected()
    {
        // Removing the bird first leaves the pipes running alone for the whole timed run.
        GameObject.Destroy(Bird);
        Engine.Run(0.02f);
        GameObject up = Find("Pipe up(Clone)");
        Assert.Equal(new Vector3(7.95f, up.transform.position.y - 2.45f, 0), Find("Pipe down(Clone)").transform.position);
        Engine.Run(3.5f);
        Assert.Equal("1", Score);
        // A second enter from the same pipe collider must leave the score unchanged.
        Engine.Send(Find("Score trigger").components, "OnTriggerEnter2D", up.GetComponent<Collider2D>());
        Assert.Equal("1", Score);
        Engine.Run(1.5f);
        Assert.DoesNotContain(up, Engine.objects);
    }

    [Fact]
    public void PipeKillsTheBird()
    {
        Engine.Run(3);
        Assert.Equal((0f, true), (Time.timeScale, Find("Dead text").activeSelf));
    }

    [Fact]
    public void RRestartsOnlyAfterDeath()
    {
        GameObject bird = Bird;
        // r pressed at once, before any time has run, must keep the same bird object.
        InputAction.Press("r");
        Assert.Same(bird, Bird);
        InputAction.Press("space");
        Engine.Run(2);
        InputAction.Press("r");
        Assert.NotSame(bird, Bird);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RAfterARestartWhileTheBirdLives()
    {
        Engine.Run(3);
        InputAction.Press("r");
        GameObject bird = Bird;
        // A second r on the new bird must leave it in place.
        InputAction.Press("r");
        Assert.Same(bird, Bird);
    }

    [Fact]
    public void PauseAndResume()
    {
        Engine.Click("PauseGame");
        Assert.Equal((0f, true), (Time.timeScale, Find("Paused text").activeSelf));
        Engine.Click("PauseGame");
        Assert.Equal((1f, false), (Time.timeScale, Find("Paused text").activeSelf));
    }
}
