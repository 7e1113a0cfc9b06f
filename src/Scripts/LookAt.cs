/*
 * Turns this object each frame to face directly away from target.
 */
using UnityEngine;

[System.Serializable]
public class LookAt : MonoBehaviour
{
    public Transform target;

    public virtual void Update()
    {
        transform.LookAt(2*transform.position - target.position);
    }
}
