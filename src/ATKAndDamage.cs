/*
 * Tracks a character's health and reacts to hits. TakeDamage subtracts damage and, for objects
 * tagged SciFiSoldier, either plays a hurt sound and Damage trigger while hp stays above zero, or
 * runs the death sequence. The death sequence sets the Dead animator flag, schedules destruction
 * after 2.5 seconds, removes the object from SpawnManager's enemy list and increments
 * GameManager.killCount. It also starts coroutines that play the death sound and drop a pickup.
 * Both coroutines wait less than the 2.5-second destroy delay, so they run while the object still
 * exists.
 */
using UnityEngine;
using System.Collections;

public class ATKAndDamage : MonoBehaviour
{
	public float hp = 100.0f;
	public float normalAttack = 50.0f;
	public float attackDistance = 1.0f;
	protected Animator animator;
	protected Animator animator2;
	public AudioClip deathClip;
	public AudioClip DamageClip;
	GameObject shadow;
	
	/// <summary>
	/// Caches the Animator on this object; TakeDamage calls it for soldiers, so the component must
	/// be present.
	/// </summary>
	protected void Awake()
	{
		animator = GetComponent<Animator> ();
	}
	
	/// <summary>
	/// The first hp &gt; 0 guard stops hp from dropping further once dead: hp 30 hit for 50 becomes
	/// -20, and a later hit leaves it at -20.
	/// </summary>
	public virtual void TakeDamage(float damage)
	{
		if (hp > 0) 
		{
			hp -= damage;
		}
		
		if (hp > 0) 
		{
			if(tag == "SciFiSoldier")
			{
				AudioSource.PlayClipAtPoint(DamageClip,transform.position , 1.0f);
				animator.SetTrigger("Damage");
			}
		}
		else 
		{
			if(tag == "SciFiSoldier")
			{
				animator.SetBool("Dead",true);
				Destroy(gameObject,2.5f);
				GetComponent<CharacterController>().enabled = false;
				// The two Fire soldier variants play their death sound a second later, together
				// with a Hit_target effect; all other soldiers play it at once.
				if( gameObject.name == "Sci-fi Soldier_Fire(Clone)" || gameObject.name == "Sci-fi Soldier_Fire01(Clone)")
				{
					StartCoroutine("WaitAndPlayDeathEffect");
				}
				else 
				{
					AudioSource.PlayClipAtPoint(deathClip, transform.position, 1.0f);
				}
				SpawnManager._instance.enemyList.Remove(gameObject);
				GetComponent<CharacterController>().enabled = false;
				StartCoroutine("WaitAndSpawnAward");
				GameManager.killCount++;
			}
		}
	}
	
	IEnumerator WaitAndPlayDeathEffect()
	{
		yield return new WaitForSeconds (1.0f);
		AudioSource.PlayClipAtPoint(deathClip, transform.position, 1.0f);
		Instantiate(Resources.Load("Hit_target"), transform.position , transform.rotation);
	}
	
	IEnumerator WaitAndSpawnAward()
	{
		yield return new WaitForSeconds (0.5f);
		SpawnAward ();
	}


	private void SpawnAward()
	{
		// Pickups spawn 0.3 units above the soldier's position.
		Vector3 awardPos = new Vector3 (transform.position.x, transform.position.y + 0.3f, transform.position.z);
		// The int overload excludes the upper bound, so awardCount is 1 and awardRoll is 0–6.
		// Health drops on 4 of 7 values and bullets on 3 of 7.
		int awardCount = Random.Range (1, 2);
		for (int i = 0; i < awardCount; i++) 
		{
			int awardRoll = Random.Range(0,7);
			if(awardRoll == 0)
			{ 
				Instantiate(Resources.Load("_BulletsUp"), awardPos , Quaternion.identity);
			}
			else if(awardRoll == 1)
			{
				Instantiate(Resources.Load("_HealthUp"), awardPos , Quaternion.identity);
			}
			else if(awardRoll == 2)
			{
				Instantiate(Resources.Load("_HealthUp"), awardPos , Quaternion.identity);
			}   
			else if(awardRoll == 3)
			{
				Instantiate(Resources.Load("_HealthUp"), awardPos , Quaternion.identity);
			}   
			else if(awardRoll == 4)
			{
				Instantiate(Resources.Load("_BulletsUp"), awardPos , Quaternion.identity);
			}
			else if(awardRoll == 5)
			{
				Instantiate(Resources.Load("_BulletsUp"), awardPos , Quaternion.identity);
			}
			else if(awardRoll == 6)
			{
				Instantiate(Resources.Load("_HealthUp"), awardPos , Quaternion.identity);
			}
			else if(awardRoll == 7)
			{
				Instantiate(Resources.Load("_BulletsUp"), awardPos , Quaternion.identity);
			}
		}
	}


}
