using UnityEngine;
using System;

[Serializable]
public class UpdateVelocity : MonoBehaviour
{
	public float forceAdd;
	private float concluse;
	private bool concluseBool;
	
	public virtual void Update()
	{
		if (rigidbody2D.velocity.y < 0.01f || !(rigidbody2D.velocity.y <= -0.01f))
		{
			if (!concluseBool)
			{
				concluse = 0.0001f;
				concluseBool = true;
			}
		}
		if (rigidbody2D.velocity.y > 0.01f || !(rigidbody2D.velocity.y >= -0.01f))
		{
			concluseBool = false;
		}
		if (concluse != 0)
		{
			if (!(concluse >= Time.deltaTime))
			{
				concluse = 0;
			}
			else
			{
				concluse -= Time.deltaTime;
			}
		}
		else if (concluseBool)
		{
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, forceAdd);
			audio.Play();
			concluseBool = false;
		}
	}
	
}
