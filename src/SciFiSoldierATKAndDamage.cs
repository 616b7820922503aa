/*
 * Runs the base Awake setup, then caches the player-tagged object's transform.
 */
using UnityEngine;
public class SciFiSoldierATKAndDamage : ATKAndDamage {

    private Transform player;

    void Awake()
    {
        base.Awake();
        player = GameObject.FindGameObjectWithTag(Tags.player).transform;
    }
}
