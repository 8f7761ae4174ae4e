/*
 * Keeps one manager alive across scene loads and, each time the scene named Gameplay finishes
 * loading, creates the player prefab at a fixed spawn point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameplayManager : MonoBehaviour
{
    public static GameplayManager instance;

    [SerializeField] private GameObject player;

    private void Awake()
    {
        // The first instance becomes the shared one and survives loads; any later copy removes
        // itself.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
            Destroy(gameObject);
    }

    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "Gameplay")
        {
            Instantiate(player, new Vector2(1.3363335f, -2.5844202f), Quaternion.identity);
            Debug.Log("Player spawned");
        }
    }
}
