using UnityEngine;

public class EnemySpawn : MonoBehaviour
{
    public GameObject prefab;

	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    public GameObject Spawn()
    {
        // Uses the spawner's pose; prefab must be assigned beforehand.
        return Instantiate(prefab, transform.position, transform.rotation) as GameObject;
    }
}
