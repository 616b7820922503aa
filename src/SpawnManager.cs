/*
 * Drives a level's enemy waves from one coroutine started in Start. Awake stores the static
 * instance and reads the GameManager on the object named "Wall", whose levelName picks one of four
 * fixed wave scripts; Awake runs before Start, so the reference is ready when the coroutine first
 * reads it. Each wave calls Spawn on every EnemySpawn of one array and adds the results to
 * enemyList, then waits until that list is empty before the next wave starts. After the last wave
 * is cleared, the victory clip plays once at this object's position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * Monster Spawn Handle Script
 */

public class SpawnManager : MonoBehaviour {

	/// <summary>
	/// Each Awake overwrites this, so with several SpawnManagers in a scene it refers to the last
	/// one awakened.
	/// </summary>
	public static SpawnManager _instance;
	/// <summary>
	/// Which array a wave uses depends on the level: Level1 uses only the second and third arrays,
	/// while the other levels also use the first.
	/// </summary>
	public EnemySpawn[] monsterSpawnArray, monsterSpawnArray2, monsterSpawnArray3;  // EnemySpawn array storages
	/// <summary>
	/// Holds the objects of the current wave; the coroutine advances only once this public list has
	/// been emptied, so every spawned enemy must be removed from it for the level to progress.
	/// </summary>
	public List<GameObject> enemyList = new List<GameObject>();
    public AudioClip victoryClip;

    private GameManager gameManager;

	void Awake(){
		_instance = this;
        // Looked up by object name, so the scene needs an object named Wall carrying a
        // GameManager.
        gameManager = GameObject.Find("Wall").GetComponent<GameManager>();
	}
	
	// Use this for initialization
	void Start () {
		// A levelName other than Level1 to Level4 matches no block, so the coroutine ends at once
		// with no waves and no victory clip.
		StartCoroutine (Spawn());
	}

	IEnumerator Spawn(){
        if (gameManager.levelName == "Level1")
        {
            // The first wave starts 2 s after Start; each later wave follows 3 s after the
            // previous one is cleared, so Level1's six waves add at least 2 + 5 × 3 = 17 s of
            // waiting beyond the fighting.
            yield return new WaitForSeconds(2f);

            // Start Spawning SciFiSoldierOne

            foreach (EnemySpawn s in monsterSpawnArray3)
            {
                // One entry per spawn point, so a wave's size is the array's length; an empty
                // array adds nothing and the wait loop below is skipped.
                enemyList.Add(s.Spawn());
            }

            // Polls every 0.2 s rather than every frame, so the next 3 s pause may begin up to 0.2
            // s after the list empties.
            while (enemyList.Count > 0)
            {
                yield return new WaitForSeconds(0.2f);
            }

            yield return new WaitForSeconds(3f);

            // Create new monster next line
            foreach (EnemySpawn s in monsterSpawnArray2)
            {
                enemyList.Add(s.Spawn());
            }

            while (enemyList.Count > 0)
            {
                yield return new WaitForSeconds(0.2f);
            }

            // Create the last line
            yield return new WaitForSeconds(3f);

            // Level1 alternates the third and second arrays for six waves in total: 3, 2, 3, 2, 3,
            // 2.
            foreach (EnemySpawn s in monsterSpawnArray3)
            {
                enemyList.Add(s.Spawn());
            }

            while (enemyList.Count > 0)
            {
                yield return new WaitForSeconds(0.2f);
            }

            yield return new WaitForSeconds(3f);

            foreach (EnemySpawn s in monsterSpawnArray2)
            {
                enemyList.Add(s.Spawn());
            }

            while (enemyList.Count > 0)
            {
                yield return new WaitForSeconds(0.2f);
            }

            yield return new WaitForSeconds(3f);

            foreach (EnemySpawn s in monsterSpawnArray3)
            {
                enemyList.Add(s.Spawn());
            }

            while (enemyList.Count > 0)
            {
                yield return new WaitForSeconds(0.2f);
            }

            yield return new WaitForSeconds(3f);

            foreach (EnemySpawn s in monsterSpawnArray2)
            {
                enemyList.Add(s.Spawn());
            }

            while (enemyList.Count > 0)
            {
                yield return new WaitForSeconds(0.2f);
            }
            // Reached only after the final wave is cleared, so the clip marks the end of the
            // level.
            AudioSource.PlayClipAtPoint(victoryClip, transform.position, 1.0F);
        }
		// Level2 runs eight waves: array, array2, array3 twice, then array and array3.
		if (gameManager.levelName == "Level2") {
			// Same lead-in and gaps as Level1: 2 s before the first wave, 3 s after each cleared
			// wave.
			yield return new WaitForSeconds (2f);

            // Start Spawning SciFiSoldierOne
            
            foreach (EnemySpawn s in monsterSpawnArray){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds(3f);

            // Create new monster next line
			foreach (EnemySpawn s in monsterSpawnArray2){
				enemyList.Add(s.Spawn());
			}
				
			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			// Create the last line
			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray3){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray2){
				enemyList.Add(s.Spawn());
			}
				
			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray3){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray3){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}
            AudioSource.PlayClipAtPoint(victoryClip, transform.position, 1.0F);
        }
		// Level3 and Level4 run the same eight-wave order: array, 3, 3, array, 3, 3, array, 3.
		if (gameManager.levelName == "Level3") {
			yield return new WaitForSeconds (2f);

            // Start Spawning SciFiSoldierOne

            foreach (EnemySpawn s in monsterSpawnArray){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

            // Create new monster next line
			foreach (EnemySpawn s in monsterSpawnArray3){
				// The third array is used for two waves in a row here, and again for waves five
				// and six.
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

            // Create the last line
			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray3){
				enemyList.Add(s.Spawn());
			}
				
			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

            yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray3){
				enemyList.Add(s.Spawn());
			}
				
			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray3){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray3){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}
            AudioSource.PlayClipAtPoint(victoryClip, transform.position, 1.0F);
        }
        // Repeats Level3's wave order and timing exactly; the two blocks are separate, so editing
        // one leaves the other unchanged.
        if (gameManager.levelName == "Level4") {
			yield return new WaitForSeconds (2f);

            // Start Spawning SciFiSoldierOne

            foreach (EnemySpawn s in monsterSpawnArray){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

            // Create new monster next line
			foreach (EnemySpawn s in monsterSpawnArray3){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

            // Create the last line
			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray3){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray3){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray3){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}

			yield return new WaitForSeconds (3f);

			foreach (EnemySpawn s in monsterSpawnArray3){
				enemyList.Add(s.Spawn());
			}

			while (enemyList.Count > 0){
				yield return new WaitForSeconds(0.2f);
			}
            // As in every level, the clip plays at volume 1 at this object's position after the
            // last wave is cleared.
            AudioSource.PlayClipAtPoint(victoryClip, transform.position, 1.0F);
        }
    }
}
