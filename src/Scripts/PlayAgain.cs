/*
 * Reloads the current scene when this object's collider is clicked.
 */
using UnityEngine;

[System.Serializable]
public class PlayAgain : MonoBehaviour
{
    public virtual void OnMouseDown() 
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
