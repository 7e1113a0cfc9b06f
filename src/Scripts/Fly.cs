/*
 * Mirrors the tagged player across x = 0 on entering this trigger.
 */
using UnityEngine;

[System.Serializable]
public class Fly : MonoBehaviour
{
    public virtual void OnTriggerEnter2D( Collider2D col ) 
    {
        // The entering collider's tag is tested, but the object moved is whichever
        // FindGameObjectWithTag returns; x 3.5 becomes -3.5.
        if (col.tag == "Player") 
            GameObject.FindGameObjectWithTag("Player").transform.position = 
                            new Vector3( -GameObject.FindGameObjectWithTag("Player").transform.position.x, 
                                            GameObject.FindGameObjectWithTag("Player").transform.position.y, 
                                             GameObject.FindGameObjectWithTag("Player").transform.position.z );
    }
}
