/*
 * Adds one to PlayGame2's pending score when a Player-tagged collider enters this trigger.
 */
using UnityEngine;
using System;

[Serializable]
public class ScorePlus : MonoBehaviour
{
	
	public virtual void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "Player")
		{
			((PlayGame2) Camera.main.transform.GetComponent(typeof(PlayGame2))).ScorePlus();
		}
	}
	
}
