/*
 * Moves a spawned object toward a player on the far side of x = 0 by easing its position and scale
 * each frame, and sizes its child particle emitter from the scale. Start reads the spawn side to
 * pick the target: a left spawn chases Player2 and a right spawn chases Player1. It also sets a
 * direction sign, the scale limits and the sprite. Update eases the object and removes it once it
 * has moved past the target. A trigger contact with a Barrel or Box tag also removes it, and each
 * removal spawns the same explosion prefab.
 */
using UnityEngine;
using System;

public class Meteor : MonoBehaviour
{
	GameObject player;       
	float startTime;
	/// <summary>
	/// Seconds over which the easing factor grows from 0 to 1. Lerp clamps the factor, so after 60
	/// s every frame snaps straight to the target.
	/// </summary>
	float duration = 60;
	float side;
	ParticleSystem psystem;
	float scaleBeginX;
	float scaleBeginY;
	float scaleEndX;
	float scaleEndY;

	private void SetMeteorSprite(string direction, int i){
		transform.FindChild("bola-muro").GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/Meteor/cohete"+direction+i);
	}
	// Use this for initialization
	void Start ()
	{
		startTime = Time.time;	
		if (transform.position.x < 0) {
			player = GameObject.Find ("Player2");
			side = 1;
			scaleBeginX = 10;
			scaleBeginY = 10;
			scaleEndX = 1;
			scaleEndY = 1;
			// Integer Random.Range excludes its upper bound, so this picks one of seven sprites.
			// For example, 3 loads Images/Meteor/coheteA3.
			SetMeteorSprite("A",UnityEngine.Random.Range(1,8));
		} else if (transform.position.x > 0) {
			player = GameObject.Find ("Player1");
			side = -1;
			scaleBeginX = 1;
			scaleBeginY = 1;
			scaleEndX = 10;
			scaleEndY = 10;
			SetMeteorSprite("B",UnityEngine.Random.Range(1,8));
		}
		psystem = GetComponentInChildren<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The factor is elapsed time over duration, and each frame lerps from the current
		// position, so the approach speeds up. At 30 s each frame covers half the remaining gap.
		// side shifts the target x by one unit.
		transform.position = Vector3.Lerp(transform.position,new Vector3(player.transform.position.x + side ,0,-1),(Time.time - startTime)/duration);
		if(transform.position.x<0){
			// The scale target depends on the half the object is in now, not where it spawned.
			// Multiplying x by side mirrors the sprite for right-side spawns.
			transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(side * scaleBeginX,scaleBeginY,-1),(Time.time - startTime)/duration);
		}else{
			transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(side * scaleEndX,scaleEndY,-1),(Time.time - startTime)/duration);
		}
		psystem.startSize = transform.localScale.x / 0.7f;
		//is colliding with the character?, if it is, destroy it.
		if(Mathf.Abs(transform.position.x) - Mathf.Abs(player.transform.position.x) > 0.2f){
			// Destroy takes effect at the end of the frame, so the position read on the next line
			// is still valid.
			Destroy(gameObject);
			GameObject.Instantiate(Resources.Load("PrefabsObstacle/ExplosionMuro"),new Vector3(transform.position.x,transform.position.y,-1),Quaternion.identity);
		}
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		switch (col.gameObject.tag) {
		// Barrel and Box contacts are handled the same way, and any other tag is ignored.
		case "Barrel":
			Destroy (gameObject);
			GameObject.Instantiate (Resources.Load ("PrefabsObstacle/ExplosionMuro"), new Vector3 (transform.position.x, transform.position.y, -1), Quaternion.identity);
			break;
		case "Box":
			Destroy (gameObject);
                GameObject.Instantiate(Resources.Load("PrefabsObstacle/ExplosionMuro"), new Vector3(transform.position.x, transform.position.y, -1), Quaternion.identity);
                break;
		}
	}
	



}
