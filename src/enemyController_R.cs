/*
 * Runs an enemy with the same state machine as enemyController, but gates it on the
 * CharacterController being grounded. While airborne the enemy only falls; once grounded it runs
 * DestroyMonster, PatrolArea and MoveAtPlayer each frame. Animations play on the first child
 * object. Patrol cycles random idle or attack clips, and an attack drains the static playLife and
 * calls Hit on the player's MSPFps.
 */
using UnityEngine;
using System.Collections;

public class enemyController_R : MonoBehaviour {

	CharacterController characterController;
	public static float playLife;
	GameObject player;
	string state = "";
	int health;
	float num;
	public static int scores;
	float lastThinkTime;
	Vector3 targetPosition;
	public GameObject fireEffect;
	public GameObject explosion;
	public AudioClip soundZombieMove;
	Vector3 velocity = Vector3.zero;
	GameObject obj;
	public MSPFps mspf;

	void Start () {
		// These statics belong to this class alone, apart from enemyController's, and every Start
		// sets them back to 500 and 0.
		playLife = 500f;
		characterController = GetComponent<CharacterController>();
		player = GameObject.Find("Player");
		mspf = player.GetComponent<MSPFps>();
		state = "idle";
		health = 15;
		scores = 0;
		// Animation clips are looked up on the first child, so the object needs at least one child
		// that carries them.
		obj  = transform.GetChild(0).gameObject;
	}
	
	// Update is called once per frame
	void Update () {

		if (!characterController.isGrounded) {
			characterController.Move(velocity * Time.deltaTime);
			// Velocity builds up only across airborne frames: after 0.5 s of falling, its y is
			// about -5.
			velocity.y -= Time.deltaTime * 10f;
		}

		if (characterController.isGrounded) {
			// Destroy takes effect at the end of the frame, so PatrolArea and MoveAtPlayer still
			// run after death, though MoveAtPlayer skips a dying enemy.
			DestroyMonster ();
			PatrolArea ();
			MoveAtPlayer ();
		}
	}

	void GetZombieAnimation (string animationNameOne, string animationNameTwo) {
	}


	void DestroyMonster () {
		if (health <= 0) {
			state = "die";
		}
		
		if (state == "die") {
			
			Instantiate(explosion, transform.position, transform.rotation);
			Destroy(gameObject);
			scores ++;
		}
	}

	IEnumerator WaitSomeTime () {
		yield return new WaitForSeconds(obj.animation["die"].length);
		Destroy(gameObject);
		scores ++;
	}

	void OnCollisionEnter (Collision other) {
		if (other.gameObject.tag == "playerBullet") { 
			Instantiate(fireEffect, transform.position, transform.rotation);
			health --;
		}
	}

	void OnTriggerEnter (Collider collision) {
		if (collision.tag == "playerBullet") {
			Instantiate(fireEffect, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), transform.rotation);
			health--;
		}
	}

	void PatrolArea () {
		if (player != null) {
			if (Vector3.Distance(gameObject.transform.position, player.transform.position) > 10f) {
				state = "patrol";
			}
		}
		
		if (state == "patrol") {
			
			// Every 3 s of real time, Random.Range(0, 3) picks 0, 1 or 2. Because lastThinkTime
			// starts at 0, the first pick waits until 3 s after startup.
			if ((Time.realtimeSinceStartup-lastThinkTime)>=3.0f) {
				int a = Random.Range(0, 3);
				
				if (a == 0) {
					obj.animation.Play("idle");
				} else if (a == 1) {
					obj.animation.Play("attack1");
				} else if (a == 2) {
					obj.animation.Play("attack2");
				}
				
				lastThinkTime = Time.realtimeSinceStartup;
			}
		}
		
		
		if (state == "move") {
			if (audio.isPlaying == false) {
				audio.clip = soundZombieMove;
				audio.Play();
			}
			obj.animation.Play("walk1");
			
			// Checking players distance and gointo player 
			Vector3 movevector = Vector3.ClampMagnitude(player.transform.position - transform.position, 0.03f); 
			characterController = GetComponent<CharacterController>();
			transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
			// The step is capped at 0.03 units per frame, about 1.8 units per second at 60 fps.
			characterController.Move(movevector);
		}
	}

	void AttackToPlayer () {
		if (Vector3.Distance(gameObject.transform.position, player.transform.position) < 2.5f) {
			state = "attack";
			// This drains 0.08 per frame within 2.5 units: at 60 fps that is 4.8 per second, so
			// 500 lasts about 104 seconds.
			playLife -= 0.08f;
		}
		
		if (state == "attack") {
			if (audio.isPlaying == false) {
				audio.clip = soundZombieMove;
				audio.Play();
			}
			obj.animation.Play("attack1");
			
			mspf.Hit(1);
		}
	}

	void MoveAtPlayer () {
		if (state != "die") {
			if (player != null) {
				float distance = Vector3.Distance(gameObject.transform.position, player.transform.position);
				// Exactly 10 units matches neither branch, so the state is left unchanged.
				if (distance < 10f) {
					state = "move";
					
					RotateTo();
					
					AttackToPlayer();
					
				} else if(distance > 10f) {
					state = "patrol";
				}
			} else {
				state = "patrol";
			}

		}
	}

	// Rotate to play
	void RotateTo() {
		Vector3 oldEulerAngles = transform.eulerAngles;       
		transform.LookAt(player.transform);
		 
		float targetEulerAngleY = transform.eulerAngles.y;
		
		float speed = 60 * Time.deltaTime;
		// Yaw turns at most 60 degrees per second toward the player, and pitch and roll are forced
		// to zero.
		float angleY = Mathf.MoveTowardsAngle(oldEulerAngles.y, targetEulerAngleY, speed);         
		transform.eulerAngles = new Vector3(0, angleY, 0);
	}
}
