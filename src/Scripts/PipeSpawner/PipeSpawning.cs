/*
 * Spawns an upper and a lower pipe every spawnDelay seconds as children of this object, and slides
 * all of its children left on each physics step until the player's death event sets the stop flag.
 * Pipes move only because they are parented here, since Move walks this transform's children.
 */
using UnityEngine;

public class PipeSpawning : MonoBehaviour
{
    [SerializeField] private float speed; 
    [SerializeField] private float spawnDelay;
    [SerializeField] private GameObject pipeUpPrefab;
    [SerializeField] private GameObject pipeDownPrefab;
    [SerializeField] private float spawnX1, spawnY1;
    [SerializeField] private float spawnX2, spawnY2;
    private float gapSize = 2.45f;
    private float nextSpawnTime;
    private bool stop;

    void OnEnable()
    { 
        PlayerMovement.playerDied += Stop;
    }
    
    void OnDisable()
    {
        PlayerMovement.playerDied -= Stop;  
    }
   
    
    void FixedUpdate()
    {
        if (!stop)
        {
            if (ShouldSpawn())
            {
                Spawn();
            }
           
            Move();
        }
      
    }
    
    void Spawn()
    {
        // The gap centre is random between 0.55 and 1.9, and the lower pipe sits gapSize below it:
        // for example, 1.2 places the pipes at 1.2 and -1.25.
        float gapPosition = Random.Range(1.9f, 0.55f); 
        nextSpawnTime = Time.time + spawnDelay;
        
        GameObject spawnedObject = Instantiate(pipeUpPrefab, new Vector2(spawnX1, gapPosition), Quaternion.identity);
        spawnedObject.transform.SetParent(transform);
        GameObject spawnedObject2 = Instantiate(pipeDownPrefab, new Vector2(spawnX2, gapPosition - gapSize), Quaternion.identity);
        spawnedObject2.transform.SetParent(transform);
    }

    bool ShouldSpawn()
    {
        return Time.time >= nextSpawnTime;
    }

    void Move()
    {
        foreach (Transform child in transform)
        {
            // Moves by speed units per fixed step, not scaled by elapsed time.
            child.transform.position -= new Vector3(speed, 0, 0);
        }
    }

    void Stop()
    {
        stop = true;
    }

    void Start()
    {
        stop = false;
    }
}
