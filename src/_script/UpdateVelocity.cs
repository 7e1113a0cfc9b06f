/*
 * Bounces its rigidbody: once vertical speed stays within ±0.01 for a frame after stopTimer has
 * run out, vertical velocity is set to forceAdd and the attached audio plays.
 */
using UnityEngine;
using System;

[Serializable]
public class UpdateVelocity : MonoBehaviour
{
	public float forceAdd;
	private float stopTimer;
	private bool stopped;
	
	public virtual void Update()
	{
		if (rigidbody2D.velocity.y < 0.01f || !(rigidbody2D.velocity.y <= -0.01f))
		{
			if (!stopped)
			{
				// The tiny timer usually expires on the first frame, which delays the bounce by
				// one frame.
				stopTimer = 0.0001f;
				stopped = true;
			}
		}
		if (rigidbody2D.velocity.y > 0.01f || !(rigidbody2D.velocity.y >= -0.01f))
		{
			stopped = false;
		}
		if (stopTimer != 0)
		{
			if (!(stopTimer >= Time.deltaTime))
			{
				stopTimer = 0;
			}
			else
			{
				stopTimer -= Time.deltaTime;
			}
		}
		else if (stopped)
		{
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, forceAdd);
			audio.Play();
			stopped = false;
		}
	}
	
}
