using UnityEngine;
/// <summary>
/// Menu soldier that only turns to face the player each frame.
/// </summary>
public class SciFiSoldier_Menu : MonoBehaviour {


    private Transform player;
    private Vector3 childPosition;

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
        childPosition = transform.position;
        pos.y = childPosition.y;
        transform.LookAt(pos);
    }
}
