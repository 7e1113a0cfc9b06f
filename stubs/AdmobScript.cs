// Stand-in for the AdMob component (not AdMob itself): ads are not shown; it only holds whether a game is being played.
using UnityEngine;

public class AdmobScript : MonoBehaviour
{
    public bool playing;
}
