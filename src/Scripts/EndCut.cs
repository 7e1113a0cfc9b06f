/*
 * Starts loading the next scene by build index in the background.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EndCut : MonoBehaviour
{
    public virtual IEnumerator Start() 
    {
        AsyncOperation nextLevel = Application.LoadLevelAsync(Application.loadedLevel+1); 
        // Keeps the loaded scene from activating until the five-second wait ends.
        nextLevel.allowSceneActivation = false;
        yield return new WaitForSeconds( 5 );
        nextLevel.allowSceneActivation = true;
    }
}
