/*
 * Runs a vertical climbing game from the object that carries it, which ScorePlus finds on the main
 * camera. Start sizes the UI to the screen and starts a self-rescheduling counter loop. Update
 * then acts as a three-state machine keyed on died and startedGame. The first input calls Play,
 * which enables Tabs2 steering, starts a second loop that spawns `lead` platforms ever higher, and
 * picks a skybox. During play, ScorePlus raises a pending count that Update copies into the shown
 * score, and the transform scrolls upward. Die must be called from outside: it flags death and
 * stores a strictly higher best score, after which Update slides the game-over UI into place.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class PlayGame2 : MonoBehaviour
{
	public GameObject startingDeck;
	public GameObject wallsPrefab;
	public GameObject lead;
	public GameObject top;
	public GameObject ball;
	public GameObject fly;
	public GameObject die;
	public float updateDefinedDelay = 0.3f;
	/// <summary>
	/// Seconds between platform spawns in UpdateDefinedGo2; at 0.03 that is about 33 per second,
	/// each leadSpace above the last.
	/// </summary>
	public float updateDefinedDelay2 = 0.03f;
	public float firstLeadY;
	public float leadSpace;
	/// <summary>
	/// Score that must be exceeded before scrolling starts; with 3, the transform begins moving at
	/// score 4.
	/// </summary>
	public float startPoint;
	public float speed;
	public float acceleration;
	[HideInInspector]
	public bool started;
	public GUIText GameOverGUIText;
	public GUIText ScoreGUIText;
	public GUIText StartGUIText;
	public GUIText BestOnStartGUIText;
	public GUITexture PlayAgainGUITexture;
	public GUITexture RateGUITexture;
	public float flyMultiplier;
	public float dieMultiplier;
	public float leadScaleMultiplierX;
	public float leadScaleMultiplierY;
	public float scoreGuiMultiplier;
	public float startGuiMultiplier;
	public float retryGuiTextureMultiplier;
	public float bestOnStartGuiMultiplier;
	public float wallsCount;
	public GameObject dieSoundPrefab;
	/// <summary>
	/// skyBox1 to skyBox18 are the eighteen materials GetRandomSkyBox picks between.
	/// </summary>
	public Material skyBox1;
	public Material skyBox2;
	public Material skyBox3;
	public Material skyBox4;
	public Material skyBox5;
	public Material skyBox6;
	public Material skyBox7;
	public Material skyBox8;
	public Material skyBox9;
	public Material skyBox10;
	public Material skyBox11;
	public Material skyBox12;
	public Material skyBox13;
	public Material skyBox14;
	public Material skyBox15;
	public Material skyBox16;
	public Material skyBox17;
	public Material skyBox18;
	private bool startedGame;
	/// <summary>
	/// Pending count raised by ScorePlus; Update copies it into scoreEarned only when it is larger.
	/// </summary>
	private int scoreEarnedOn;
	private int scoreEarned;
	private float bestScore;
	private bool died;
	/// <summary>
	/// Makes the die sound spawn once, although the death branch of Update runs every frame.
	/// </summary>
	private bool isPlayedDie;
	/// <summary>
	/// Height for the next platform; Play resets it to firstLeadY and each spawn adds leadSpace.
	/// </summary>
	private float currentLeadY;
	private float currentWall = 1;
	private float currentSpeed;
	
	public virtual void Start()
	{
		// Read under the same key that Die writes through EncryptedPlayerPrefs.
		bestScore = EncryptedPlayerPrefs.GetFloat("Best");
		// Font sizes follow the camera's pixel width, so a 720-pixel-wide screen with multiplier
		// 0.1 gives size 72.
		StartGUIText.fontSize = (int) (Camera.mainCamera.pixelWidth * startGuiMultiplier);
		BestOnStartGUIText.fontSize = (int) (Camera.mainCamera.pixelWidth * bestOnStartGuiMultiplier);
		GameOverGUIText.fontSize = (int) (Camera.mainCamera.pixelWidth * startGuiMultiplier);
		BestOnStartGUIText.text = "Best: " + bestScore;
		
		// pixelInset is a struct, so each edit reads a copy, changes one field and assigns it
		// back.
		Rect playAgainInset = PlayAgainGUITexture.pixelInset;
		// Width 220 and height 90 share one scale factor, which keeps the buttons at a 220:90
		// shape.
		playAgainInset.width = 220 * retryGuiTextureMultiplier * Camera.mainCamera.pixelWidth;
		PlayAgainGUITexture.pixelInset = playAgainInset;
		
		playAgainInset = PlayAgainGUITexture.pixelInset;
		playAgainInset.height = 90 * retryGuiTextureMultiplier * Camera.mainCamera.pixelWidth;
		PlayAgainGUITexture.pixelInset = playAgainInset;
		
		Rect rateInset = RateGUITexture.pixelInset;
		rateInset.width = 220 * retryGuiTextureMultiplier * Camera.mainCamera.pixelWidth;
		RateGUITexture.pixelInset = rateInset;
		
		rateInset = RateGUITexture.pixelInset;
		rateInset.height = 90 * retryGuiTextureMultiplier * Camera.mainCamera.pixelWidth;
		RateGUITexture.pixelInset = rateInset;
		
		rateInset = RateGUITexture.pixelInset;
		rateInset.y = Camera.mainCamera.pixelHeight * -0.1586f;
		RateGUITexture.pixelInset = rateInset;
		
		// Starts the wall-counter loop before play begins.
		UpdateDefinedSecound();
		// X scales are multiplied by the camera aspect so these objects track screen width.
		die.transform.localScale = new Vector3(Camera.mainCamera.aspect * dieMultiplier, 0.7f, 1);
		startingDeck.transform.localScale = new Vector3(Camera.mainCamera.aspect * 10.5f, 3.13f, 1);
		top.transform.localScale = new Vector3(Camera.mainCamera.aspect * 10.5f, 0.7f, 1);
	}
	
	public virtual void Play()
	{
		((AdmobScript) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(AdmobScript))).playing = true;
		// Moves Update into the playing branch, so the input check that calls Play stops firing.
		startedGame = true;
		StartGUIText.active = false;
		Vector2 pixelOffset = BestOnStartGUIText.pixelOffset;
		// x 1200 pushes the best-score text off screen; the death branch of Update lerps it back.
		pixelOffset.x = 1200;
		BestOnStartGUIText.pixelOffset = pixelOffset;
		((Tabs2) GetComponent(typeof(Tabs2))).enabled = true;
		currentLeadY = firstLeadY;
		// Starts platform spawning; nothing in this class stops this loop.
		UpdateDefinedSecound2();
		currentSpeed = speed;
		ScoreGUIText.active = true;
		ScoreGUIText.fontSize = (int) (Camera.mainCamera.pixelWidth * scoreGuiMultiplier);
		GetRandomSkyBox();
		fly.transform.localScale = new Vector3(Camera.mainCamera.aspect * flyMultiplier, 1, 1);
	}
	
	public virtual void OnApplicationPause()
	{
		PlayerPrefs.Save();
	}
	
	public virtual void Die()
	{
		died = true;
		((AdmobScript) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(AdmobScript))).playing = false;
		// Only a strictly higher score is saved, so a tie keeps the old best.
		if (!(bestScore >= scoreEarned))
		{
			EncryptedPlayerPrefs.SetFloat("Best", scoreEarned);
			PlayerPrefs.Save();
			BestOnStartGUIText.text = "New Best: " + EncryptedPlayerPrefs.GetFloat("Best");
			BestOnStartGUIText.color = Color.magenta;
		}
	}
	
	public virtual void ScorePlus()
	{
		scoreEarnedOn += 1;
	}
	
	public virtual void Update()
	{
		// Each frame after death, the UI eases toward its resting place with a fixed lerp factor
		// per frame; an offset of 1000 at 0.4 goes 600, 360, 216 and so on.
		if (died)
		{
			Vector2 bestOffset = BestOnStartGUIText.pixelOffset;
			// Lerps from GameOverGUIText's offset, not its own, so the best text trails the
			// game-over text.
			bestOffset.x = Mathf.Lerp(GameOverGUIText.pixelOffset.x, 0, 0.48f);
			BestOnStartGUIText.pixelOffset = bestOffset;
			
			Vector2 gameOverOffset = GameOverGUIText.pixelOffset;
			gameOverOffset.x = Mathf.Lerp(GameOverGUIText.pixelOffset.x, 0, 0.4f);
			GameOverGUIText.pixelOffset = gameOverOffset;
			
			Rect playAgainInset = PlayAgainGUITexture.pixelInset;
			// Target x is minus half the width minus 3; a width of 200 gives -103.
			playAgainInset.x = Mathf.Lerp(PlayAgainGUITexture.pixelInset.x, PlayAgainGUITexture.pixelInset.width / -2 - 3, 0.32f);
			PlayAgainGUITexture.pixelInset = playAgainInset;
			
			Rect rateInset = RateGUITexture.pixelInset;
			// Starts from the play-again button's x rather than its own, so the rate button
			// follows that button.
			rateInset.x = Mathf.Lerp(PlayAgainGUITexture.pixelInset.x, PlayAgainGUITexture.pixelInset.width / -2 - 3, 0.2f);
			RateGUITexture.pixelInset = rateInset;
			
			ball.SetActive(false);
			((Tabs2) GetComponent(typeof(Tabs2))).enabled = false;
			if (!isPlayedDie)
			{
				// The sound object survives scene loads, so it can finish playing across a reload.
				DontDestroyOnLoad(Instantiate(dieSoundPrefab));
				isPlayedDie = true;
			}
		}
		else if (!startedGame)
		{
			// Any touch, held left mouse button or arrow key starts the game.
			if (Input.touchCount > 0 || Input.GetMouseButton(0) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow))
			{
				Play();
			}
		}
		else
		{
			if (scoreEarned > startPoint)
			{
				started = true;
			}
			// The text is rebuilt only when the score rises.
			if (scoreEarned < scoreEarnedOn)
			{
				scoreEarned = scoreEarnedOn;
				ScoreGUIText.text = scoreEarned.ToString();
				// The score turns green once it beats the stored best.
				if (!(bestScore >= scoreEarned))
				{
					ScoreGUIText.color = Color.green;
				}
			}
			if (started)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y + currentSpeed * Time.deltaTime, transform.position.z);
			}
			// If the ball rises above top, the transform moves up 90% of the overshoot this frame;
			// a 0.5 overshoot lifts it 0.45.
			if (!(ball.transform.position.y <= top.transform.position.y))
			{
				transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, transform.position.y + ball.transform.position.y - top.transform.position.y, 0.9f), transform.position.z);
			}
		}
	}
	
	public virtual void UpdateDefinedSecound()
	{
		StartCoroutine(UpdateDefinedGo());
	}
	
	public virtual IEnumerator UpdateDefinedGo()
	{
		// currentWall rises by one per delay until it reaches wallsCount and then stays; the loop
		// keeps running regardless.
		if (!(currentWall >= wallsCount))
		{
			currentWall += 1;
		}
		yield return new WaitForSeconds(updateDefinedDelay);
		// Each pass starts a fresh coroutine instead of looping inside this one.
		UpdateDefinedSecound();
	}
	
	public virtual void UpdateDefinedSecound2()
	{
		StartCoroutine(UpdateDefinedGo2());
	}
	
	public virtual IEnumerator UpdateDefinedGo2()
	{
		// x is random within ±2.85 times the aspect; an aspect of 0.5625 gives about ±1.60.
		GameObject currentLead = (GameObject) Instantiate(lead, new Vector3(UnityEngine.Random.Range(-Camera.mainCamera.aspect * 2.85f, Camera.mainCamera.aspect * 2.85f), currentLeadY, 0), Quaternion.identity);
		currentLead.transform.localScale = new Vector3(Camera.mainCamera.aspect * 2 * leadScaleMultiplierX, 0.3f * leadScaleMultiplierY, 1);
		currentLeadY += leadSpace;
		yield return new WaitForSeconds(updateDefinedDelay2);
		UpdateDefinedSecound2();
	}
	
	public virtual void GetRandomSkyBox()
	{
		// The int overload of Range excludes its maximum, so the values are 1 to 18, one per
		// material.
		int random = UnityEngine.Random.Range(1, 19);
		if (random == 1)
		{
			RenderSettings.skybox = skyBox1;
		}
		else if (random == 2)
		{
			RenderSettings.skybox = skyBox2;
		}
		else if (random == 3)
		{
			RenderSettings.skybox = skyBox3;
		}
		else if (random == 4)
		{
			RenderSettings.skybox = skyBox4;
		}
		else if (random == 5)
		{
			RenderSettings.skybox = skyBox5;
		}
		else if (random == 6)
		{
			RenderSettings.skybox = skyBox6;
		}
		else if (random == 7)
		{
			RenderSettings.skybox = skyBox7;
		}
		else if (random == 8)
		{
			RenderSettings.skybox = skyBox8;
		}
		else if (random == 9)
		{
			RenderSettings.skybox = skyBox9;
		}
		else if (random == 10)
		{
			RenderSettings.skybox = skyBox10;
		}
		else if (random == 11)
		{
			RenderSettings.skybox = skyBox11;
		}
		else if (random == 12)
		{
			RenderSettings.skybox = skyBox12;
		}
		else if (random == 13)
		{
			RenderSettings.skybox = skyBox13;
		}
		else if (random == 14)
		{
			RenderSettings.skybox = skyBox14;
		}
		else if (random == 15)
		{
			RenderSettings.skybox = skyBox15;
		}
		else if (random == 16)
		{
			RenderSettings.skybox = skyBox16;
		}
		else if (random == 17)
		{
			RenderSettings.skybox = skyBox17;
		}
		else if (random == 18)
		{
			RenderSettings.skybox = skyBox18;
		}
	}
	
}
