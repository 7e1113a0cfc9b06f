/*
 * Bounces the tagged player by setting its vertical velocity to forceAdd, keeping horizontal
 * velocity, and plays the player's audio unless already playing.
 */
using UnityEngine;

[System.Serializable]
public class Lead : MonoBehaviour
{
    /// <summary>
    /// Upward speed given to the player; it replaces, rather than adds to, the current vertical
    /// velocity.
    /// </summary>
    public float forceAdd;
    public virtual void OnTriggerEnter2D( Collider2D col ) 
    {
        // Trigger contacts bounce only when the player is above this object, so passing up from
        // below does nothing.
        if (GameObject.FindGameObjectWithTag("Player").transform.position.y > transform.position.y)
        {
            GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.velocity = 
                                                        new Vector2(GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.velocity.x, 
                                                                                forceAdd);
            if (!GameObject.FindGameObjectWithTag("Player").transform.audio.isPlaying)
                GameObject.FindGameObjectWithTag("Player").transform.audio.Play();
        }
    }
    /// <summary>
    /// Physical collisions bounce regardless of relative position.
    /// </summary>
    public virtual void OnCollisionEnter2D( Collision2D col ) 
    {
        GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.velocity = 
                                                        new Vector2(GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.velocity.x, 
                                                                                forceAdd);
        if (!GameObject.FindGameObjectWithTag("Player").transform.audio.isPlaying)
            GameObject.FindGameObjectWithTag("Player").transform.audio.Play();
    }
}
