/*
 * Kills the player through the main camera's PlayGame2 on trigger contact, and bounces it on solid
 * collisions.
 */
using UnityEngine;

[System.Serializable]
public class Lead2 : MonoBehaviour
{
    public float forceAdd;
    public virtual void OnTriggerEnter2D( Collider2D col ) 
    {
        print("1");
        (Camera.main.transform.GetComponent(typeof(PlayGame2)) as PlayGame2).Die();
    }
    /// <summary>
    /// Sets the player's vertical velocity to forceAdd, keeping x, and starts its audio if silent.
    /// </summary>
    public virtual void OnCollisionEnter2D( Collision2D col ) 
    {
        GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.velocity 
                                = new Vector2(GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.velocity.x, forceAdd);
        if (!GameObject.FindGameObjectWithTag("Player").transform.audio.isPlaying)
            GameObject.FindGameObjectWithTag("Player").transform.audio.Play();
    }
}
