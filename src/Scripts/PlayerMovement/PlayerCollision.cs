/*
 * Freezes the game by setting the global time scale to zero when the player touches an object
 * tagged Pipe.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    [SerializeField] PipeSpawning pipeSpawning;
    [SerializeField] PlayerMovement playerMovement;
    
    [SerializeField] GameObject pipeHolder;
    
    void Awake()
    {
        // Awake replaces the serialized references, so pipeHolder must be assigned in the
        // inspector.
        pipeSpawning = pipeHolder.GetComponent<PipeSpawning>();
        playerMovement = gameObject.GetComponent<PlayerMovement>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Pipe"))
        {
            Pause();
        }
    }
    
    void Pause()
    {
        Time.timeScale = 0;
    }
    
    void Resume()
    {
        Time.timeScale = 1;
    }
    
}
