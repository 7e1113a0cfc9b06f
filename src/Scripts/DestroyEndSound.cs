/*
 * Destroys this object once its attached audio is no longer playing.
 */
using UnityEngine;

[System.Serializable]
public class DestroyEndSound : MonoBehaviour
{
    public virtual void Update()
    {
        if (!transform.audio.isPlaying) Destroy(gameObject);
    }
}
