using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Control the shotgun soldier; it uses the "Attack2" trigger and the same gun child paths as the
/// assault soldier.
/// </summary>
public class SciFiSoldierTwo : MonoBehaviour {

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
    // The forward component is the prefab; make it when enemy attack the player
    public GameObject bullet;

    // References for hit enemy
    private SciFiSoldierATKAndDamage sciFiSoldierATKAndDamage;

    // Sound clips for SciFiSoldierTwo
    public AudioClip hitPlayerClip;

    // Reference for the children in SciFiSoldier's hierachy
    private Transform muzzle;
    // Check if the weapon shoots the bullet
    private MeshRenderer muzzleMeshRenderer;

    // Use this for initialization
    void Start () {
        player = GameObject.FindGameObjectWithTag(Tags.player).transform;
        cc = GetComponent<CharacterController>();
        animator = GetComponent<Animator>();
        attackTimer = attackTime;
        mspf = GameObject.Find("Player").GetComponent<MSPFps>();
        sciFiSoldierATKAndDamage = GetComponent<SciFiSoldierATKAndDamage>();

        // Get the Soldier's muzzle animation
        // Path should also be changed if you change the Soldier hierachy design
        muzzle = transform.FindChild("AssaultGun/muzzle");
        muzzleMeshRenderer = muzzle.GetComponent<MeshRenderer>();
        muzzleMeshRenderer.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
		if (!cc.isGrounded)
        {
            cc.Move(velocity * Time.deltaTime);
            // Airborne fall speed grows by 1 unit per second each second.
            velocity.y -= Time.deltaTime * 1f;
        }
        // if the enemy is grounded
        if (cc.isGrounded) {
            // Make the enemy look at the player
            Vector3 pos = player.transform.position;
            // Aiming and distance use the enemy's own height.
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
                    // A dead soldier (hp at zero) neither attacks, shoots nor deals damage.
                    if (sciFiSoldierATKAndDamage.hp > 0)
                    {
                        animator.SetTrigger("Attack2");
                        AudioSource.PlayClipAtPoint(hitPlayerClip, transform.position, 1.0F);
                        GameObject b = (GameObject)Instantiate(bullet, transform.Find("AssaultGun/bulletSpawn").transform.position, transform.Find("AssaultGun/bulletSpawn").transform.rotation);
                        b.GetComponent<Bullet>().SetTarget(GameObject.Find("Player"));
                        // The child object will render and hide according to the animation clips
                        muzzle.renderer.enabled = true;
                        muzzle.transform.LookAt(pos);
                        StartCoroutine("WaitSomeTime");
                        // 1 damage per attack regardless of the bullet.
                        mspf.Hit(1);
                    }
                    attackTimer = 0f;
                }
                else
                {
                    // The enemy is stopped by attacking
                    animator.SetBool("Walk", false);
                }
                // Only reachable if attackTime is above 20, since each attack resets the timer.
                var cycleTime = 20.0f; // Set attack interval time with the player in shotgun

                // If the Enemy's attack interval time is greater than set time, the enemy attacks the Player and set to zero
                if (attackTimer > cycleTime)
                {
                    AudioSource.PlayClipAtPoint(hitPlayerClip, transform.position, 1.0F);
                    attackTimer = 0f;
                }
            }
            // If the distance is less than 20, the enemy is chasing the player
            else if (dist <= 20) {
                
                // Primes the timer so an attack follows right after entering range.
                attackTimer = attackTime;
                // Only the enemy animation is not on Idle or Attack, the enemy starts to move
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("BossRun01"))
                {
                    // Moves only while "BossRun01" plays.
                    cc.SimpleMove(transform.forward * speed);
                }
                animator.SetBool("Walk", true);

            }
            // Else stop chasing the player
            else {
                
                attackTimer = attackTime;
                // Unlike the other soldiers, Idle is set without checking the current state.
                animator.SetBool("Idle", true);
            }
		}
	}

    /* Hide the muzzle flash shortly after the bullet is fired */
    private IEnumerator WaitSomeTime()
    {
        yield return new WaitForSeconds(0.025f);
        muzzle.renderer.enabled = false;
    }
}
