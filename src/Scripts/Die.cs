/*
 * On entering any 2D trigger, calls Die on the main camera's PlayGame2 in PlayLevel2, otherwise
 * its PlayGame.
 */
using UnityEngine;

[System.Serializable]
public class Die : MonoBehaviour
{
    public virtual void OnTriggerEnter2D() 
    {
        if (Application.loadedLevelName == "PlayLevel2")
            ((PlayGame2)Camera.mainCamera.transform.GetComponent(typeof(PlayGame2))).Die();
        else
            ((PlayGame)Camera.mainCamera.transform.GetComponent(typeof(PlayGame))).Die();
    }
}
