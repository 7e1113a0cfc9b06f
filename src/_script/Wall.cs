using UnityEngine;
using System;

[Serializable]
public class Wall : MonoBehaviour
{
	
	public virtual void Start()
	{
		transform.localScale = new Vector3(Camera.mainCamera.aspect * 1.66f, (float) 1, (float) 1);
	}
	
}
