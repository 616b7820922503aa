using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Control the soldier who has a gun
/// </summary>
public class SciFiSoldier : MonoBehaviour {

    private Transform player;

    private Vector3 velocity = Vector3.zero;

    private Animator animator;
    private CharacterController cc;

    // Soldier attacks player if player's distance from the Soldier is less than this variable
    public float attackDistance = 3f;
    // Speed of the character
    public float speed = 2.0f;
    // Time interval attacking the player
    public float attackTime = 2.0f;

    // Time variable for attacking
    private float attackTimer;
    // Fire rate of the gun
    private float fireRate;

    // Get the Player Object
    private MSPFps mspf;

    // References for hit enemy
    private SciFiSoldierATKAndDamage sciFiSoldierATKAndDamage;

    // Sound clips for SciFiSoldier
	public AudioClip hitPlayerClip;
    public AudioClip spitfireClip;

    // Check if the weapon shoots the bullet
    private MeshRenderer muzzle;

    // Use this for initialization
    void Start () {
        // Needs exactly one object tagged Player in the scene, or Start throws.
        player = GameObject.FindGameObjectWithTag(Tags.player).transform;
        cc = GetComponent<CharacterController>();
        animator = GetComponent<Animator>();
        attackTimer = attackTime;
        mspf = GameObject.Find("Player").GetComponent<MSPFps>();
        sciFiSoldierATKAndDamage = GetComponent<SciFiSoldierATKAndDamage>();
    }
	
	// Update is called once per frame
	void Update () {
		// Falls until grounded, and acts only once on the ground.
		if (!cc.isGrounded)
        {
            cc.Move(velocity * Time.deltaTime);
            // Downward speed grows by 1 unit per second each second in the air.
            velocity.y -= Time.deltaTime * 1f;
        }
        // if the enemy is grounded
        if (cc.isGrounded) {
            // Make the enemy look at the player
            Vector3 pos = player.transform.position;
            // The target stands at the enemy's own height, so it turns and measures the distance
            // level with the ground it stands on.
            pos.y = transform.position.y;
            transform.LookAt(pos);
            // Get the distance from the player to this enemy
            float dist = Vector3.Distance(pos, transform.position);
            // If the distance is less than attacking distance, the enemy attacks the player
            if (dist <= attackDistance)
            {
                // Attack to Player
                attackTimer += Time.deltaTime;  // count the time by frames
                // If time goes over attack time count
                if (attackTimer > attackTime) {
                    // A dead soldier (hp at zero) neither attacks nor deals damage.
                    if (sciFiSoldierATKAndDamage.hp > 0)
                    {
                        animator.SetTrigger("Attack1");
                        // Started by name, so renaming WaitSomeTime silently stops the shot.
                        StartCoroutine("WaitSomeTime");
                        // Each attack deals 1 damage at once, independent of whether the spawned
                        // projectile lands.
                        mspf.Hit(1);
                    }
                    attackTimer = 0f;
                }
                else
                {
                    // The enemy is stopped by attacking
                    animator.SetBool("Walk", false);
                }
                // With attackTime 2, the timer resets to 0 on every attack, so it never reaches 10
                // and this branch does not fire.
                var cycleTime = 10.0f; // Set attack interval time with the player in assault gun

                // If the Enemy's attack interval time is greater than set time, the enemy attacks the Player and set to zero
                if (attackTimer > cycleTime)
                {
                    AudioSource.PlayClipAtPoint(hitPlayerClip, transform.position, 1.0F);
                    attackTimer = 0f;
                }
            }
            // If the distance is less than 20, the enemy is chasing the player
            else if (dist <= 20) {
                
                // Reset to attackTime so the first attack comes one frame after the player enters
                // range.
                attackTimer = attackTime;
                // Only the enemy animation is not on Idle or Attack, the enemy starts to move
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("BossRun01"))
                {
                    // Moves only while the run state is playing, so the animator controls when
                    // chasing starts.
                    cc.SimpleMove(transform.forward * speed);
				}
				animator.SetBool ("Walk", true);

			}
            // Else stop chasing the player
            else {
                
                attackTimer = attackTime;
                // If animation is Idle, the characeter is not moving
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("BossStand01"))
                {
                    animator.SetBool("Idle", true);
                }    
            }
		}
	}
    /// <summary>
    /// Fire sequence: fire sound, 0.5 s, projectile from the "Semicircle01" resource at the spawn
    /// point, 0.7 s, hit sound.
    /// </summary>
    private IEnumerator WaitSomeTime()
    {
        AudioSource.PlayClipAtPoint(spitfireClip, transform.position, 2.0F);
        yield return new WaitForSeconds(0.5f);

        // Requires a child at "AssaultGun/bulletSpawn" and a prefab in a Resources folder named
        // "Semicircle01".
        Instantiate(Resources.Load("Semicircle01"), transform.Find("AssaultGun/bulletSpawn").transform.position, transform.Find("AssaultGun/bulletSpawn").transform.rotation);

        yield return new WaitForSeconds(0.7f);

        AudioSource.PlayClipAtPoint(hitPlayerClip, transform.position, 2.0F);
    }
}
