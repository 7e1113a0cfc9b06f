/*
 * Steers the Player-tagged body like Tabs, but first forces its vertical velocity to speed every
 * frame, so it climbs at a steady rate. PlayGame2 enables this component in Play and disables it
 * after death.
 */
using UnityEngine;
using System;

[Serializable]
public class Tabs2 : MonoBehaviour
{
	public float moveMultiplier;
	public float speed;
	
	public virtual void Start()
	{
		Input.multiTouchEnabled = false;
	}
	
	public virtual void Update()
	{
		// Clearing angular velocity keeps physics from spinning the body, so the lerps alone set
		// its rotation.
		GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.angularVelocity = 0;
		Vector2 upVelocity = GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.velocity;
		// y is written before the steering branches; they read the velocity back and change only
		// x, so the climb rate holds.
		upVelocity.y = speed;
		GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.velocity = upVelocity;
		if (Input.touchCount > 0)
		{
			// A touch exactly at the integer midline falls through both branches.
			if (!(Input.GetTouch(0).position.x >= Screen.width / 2))
			{
				Vector2 velocity = GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.velocity;
				velocity.x = Camera.mainCamera.aspect * -moveMultiplier;
				GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.velocity = velocity;
				GameObject.FindGameObjectWithTag("Player").transform.rotation = Quaternion.Lerp(GameObject.FindGameObjectWithTag("Player").transform.rotation, Quaternion.Euler(0, 0, 90), 0.15f);
			}
			else if (!(Input.GetTouch(0).position.x <= Screen.width / 2))
			{
				Vector2 velocity = GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.velocity;
				velocity.x = Camera.mainCamera.aspect * moveMultiplier;
				GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.velocity = velocity;
				GameObject.FindGameObjectWithTag("Player").transform.rotation = Quaternion.Lerp(GameObject.FindGameObjectWithTag("Player").transform.rotation, Quaternion.Euler(0, 0, -90), 0.15f);
			}
		}
		else
		{
			Vector2 velocity = GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.velocity;
			velocity.x = 0;
			GameObject.FindGameObjectWithTag("Player").transform.rigidbody2D.velocity = velocity;
			// With no touch, the body eases back upright at 0.2 per frame, faster than the 0.15
			// tilt.
			GameObject.FindGameObjectWithTag("Player").transform.rotation = Quaternion.Lerp(GameObject.FindGameObjectWithTag("Player").transform.rotation, Quaternion.Euler(0, 0, 0), 0.2f);
		}
	}
	
}
