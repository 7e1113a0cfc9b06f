/*
 * Sets the object's width to 1.66 times the camera aspect on start.
 */
using UnityEngine;
using System;

[Serializable]
public class Wall : MonoBehaviour
{
	
	public virtual void Start()
	{
		transform.localScale = new Vector3(Camera.mainCamera.aspect * 1.66f, 1, 1);
	}
	
}
