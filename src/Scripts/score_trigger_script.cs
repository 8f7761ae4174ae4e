/*
 * Raises scoreCounter once for each upper pipe clone passing through this trigger, remembering
 * counted pipes in a list so that repeat contacts are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class score_trigger : MonoBehaviour
{
    List<GameObject> pipes = new List<GameObject>();

    public delegate void ScoreCounter();
    public static event ScoreCounter scoreCounter;
  
    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Score counter script: collided");
        // Walks backward so that RemoveAt keeps the indices valid; destroyed pipes compare equal
        // to null and are pruned.
        for (int i = pipes.Count - 1; i >= 0; i--)
        {
            if (pipes[i] == other.gameObject)
            {
                Debug.Log("Repeat pipe hit in pipes list");
                return;
            }
            else if (pipes[i] == null)
            {
                pipes.RemoveAt(i);
            }
        }
        
        // Instantiate appends (Clone) to the name, so only spawned upper pipes score, one per
        // pair.
        if (other.gameObject.name == "Pipe up(Clone)")
        {
            Debug.Log("Pipe hit score counter");
            if (scoreCounter != null)
            {
                Debug.Log("Score method triggered");
                scoreCounter();
            }
            
            pipes.Add(other.gameObject);
        }
    }
}
