/*
 * Runs one enemy as a string-based state machine. Each frame, Update calls PatrolArea,
 * MoveAtPlayer and DestroyMonster in that order, so PatrolArea acts on the state MoveAtPlayer
 * chose on the previous frame. Within 10 units the enemy turns toward the Player object and walks
 * at it, and within 2.5 units it attacks through the player's MSPFps component. Bullet hits lower
 * its health until it explodes. Score and player life are static, so every instance of this class
 * shares them.
 */
using UnityEngine;
using System.Collections;

public class enemyController : MonoBehaviour {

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

	MSPFps mspf;

	bool isFall = false;

	void Start () {
		// Each instance that starts sets the shared statics back to 500 and 0, for all instances.
		playLife = 500f;
		characterController = GetComponent<CharacterController>();
		player = GameObject.Find("Player");
		mspf = player.GetComponent<MSPFps>();
		state = "idle";
		// Twenty bullet hits bring this to zero, whether each hit arrives as a collision or as a
		// trigger contact.
		health = 20;
		scores = 0;
		obj  = gameObject;
		isFall = false;

	}
	
	// Update is called once per frame
	void Update () {
	
		PatrolArea();
		MoveAtPlayer();
		DestroyMonster();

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
			gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		}

		if (state == "move") {
			gameObject.transform.localScale = new Vector3(1, 1, 1);
			characterController.Move(velocity * Time.deltaTime);
            // velocity.y drops by 10 per second for as long as the state is move; nothing here
            // raises it again, so after 2 s of chasing the downward pull is about 20 units per
            // second.
            velocity.y -= Time.deltaTime * 10f;
			if (audio.isPlaying == false) {
				audio.clip = soundZombieMove;
				audio.Play();
			}
			obj.animation.Play("move");

			// Checking players distance and gointo player 
			Vector3 movevector = Vector3.ClampMagnitude(player.transform.position - transform.position, 0.2f);
			characterController = GetComponent<CharacterController>();
			transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
			// The step is capped at 0.2 units per frame and is not scaled by deltaTime, so at 60
			// fps the enemy closes about 12 units per second.
			characterController.Move(movevector);

		}
	}

	void AttackToPlayer () {
		// Within 2.5 units the frame ends in attack, so the next frame's PatrolArea skips movement
		// and the enemy stands still while attacking.
		if (Vector3.Distance(gameObject.transform.position, player.transform.position) < 2.5f) {
			state = "attack";
		}

		if (state == "attack") {
			if (audio.isPlaying == false) {
				audio.clip = soundZombieMove;
				audio.Play();
			}

			obj.animation.Play("attack2");
			mspf.Hit(1);
			mspf.AttackFromSpider();
		}
	}

	void MoveAtPlayer () {
		if (state != "die") {
			if (player != null) {
				float distance = Vector3.Distance(gameObject.transform.position, player.transform.position);
				// At exactly 10 units neither branch runs and the state stays as it was.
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
		// Yaw turns at most 60 degrees per second: with yaw 0, a target of 90 and deltaTime 0.02,
		// the new yaw is 1.2. Pitch and roll are forced to zero.
		float angleY = Mathf.MoveTowardsAngle(oldEulerAngles.y, targetEulerAngleY, speed);         
		transform.eulerAngles = new Vector3(0, angleY, 0);
	}
}
