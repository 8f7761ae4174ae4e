/*
 * Destroys each object tagged Pipe that enters this object's 2D trigger.
 */
using UnityEngine;

public class PipeCollection : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Pipe"))
        {
            Destroy(other.gameObject);
            other = null;
        }   
    }
}
