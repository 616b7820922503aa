using UnityEngine;
/// <summary>
/// Menu soldier that only turns to face the player each frame.
/// </summary>
public class SciFiSoldier_Menu : MonoBehaviour {


    private Transform player;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag(Tags.player).transform;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = player.transform.position;
        // It faces a point at its own height.
        pos.y = transform.position.y;
        transform.LookAt(pos);
    }
}
