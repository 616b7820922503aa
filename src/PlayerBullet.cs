using UnityEngine;
/// <summary>
/// Applies level-scaled damage to soldiers and consumes health and ammo pickups on contact; each
/// tag check runs separately.
/// </summary>
public class PlayerBullet : MonoBehaviour {

    private MSPFps mspf;

    // Flags for the current game
    private GameManager gameManager;
    private SpawnManager spawnManager;

    // Use this for initialization
    void Start () {
        mspf = GameObject.Find("Player").GetComponent<MSPFps>();
        // The game state lives on the object named "Wall"; renaming it breaks every level check
        // here.
        gameManager = GameObject.Find("Wall").GetComponent<GameManager>();

    }

    void OnTriggerEnter(Collider other) {
        if (other.tag == "SciFiSoldier")
        {
            // Damage falls as levels rise: 30 in Level1, 20 in Level2, 10 in any other level name.
            if (gameManager.levelName == "Level1")
            {
                other.gameObject.GetComponent<ATKAndDamage>().TakeDamage(30);
            }
            else if (gameManager.levelName == "Level2")
            {
                other.gameObject.GetComponent<ATKAndDamage>().TakeDamage(20);
            }
            else
            {
                other.gameObject.GetComponent<ATKAndDamage>().TakeDamage(10);
            }

        }
        if (other.tag == "HealthUp")
        {
            int newHealth = 0; // the Health after the pickup
            // Any level other than Level1 to Level4 leaves newHealth at 0, so Health is set to 0.
            if (gameManager.levelName == "Level1" || gameManager.levelName == "Level2")
            {
                newHealth = mspf.Health+20; // Increase 20 health option
            }
            else if (gameManager.levelName == "Level3" || gameManager.levelName == "Level4")
            {
                newHealth = mspf.Health + 10; // Increase 10 health option in other levels
            }

            // If Player's health point is over the maximum, set it to the maximum value
            if (newHealth > mspf.MaxHealth)
            {
                // Clamp to MaxHealth, e.g. Health 90 with MaxHealth 100 in Level1 gives 110,
                // stored as 100.
                mspf.Health = (int)Mathf.Round(mspf.MaxHealth);
            }
            else
            {
                mspf.Health = newHealth; // Add the Health
            }
            mspf.UpdateGUI(MSPFps.GUIComponent.Health);
            Destroy(other.gameObject); // Destroy the HealthUp object
        }
        if (other.tag == "BulletUp")
        {
            // NbClip is rounded up before comparing, so a part-used clip counts as whole; one
            // pickup can push past MaxNbrClip by 1 in Level1 or Level2.
            if (Mathf.CeilToInt(mspf.CurrentWeapon.NbClip) < mspf.CurrentWeapon.MaxNbrClip) // If original clip is under Max Number
            {
                if (gameManager.levelName == "Level1" || gameManager.levelName == "Level2")
                {
                    mspf.CurrentWeapon.NbClip+=2 ; // Increase 2 bullet clip option
                    // Bullets grow by whole clips to match the clip count, e.g. 2 clips of 30 add
                    // 60.
                    mspf.CurrentWeapon.bulletleft += mspf.CurrentWeapon.bulletperClip* 2;
                }
                else if (gameManager.levelName == "Level3" || gameManager.levelName == "Level4")
                {
                    mspf.CurrentWeapon.NbClip++; // Increase 1 bullet clip
                    mspf.CurrentWeapon.bulletleft += mspf.CurrentWeapon.bulletperClip;
                }
                

            }
            // The pickup is consumed and the GUI refreshed even when clips are already at the
            // maximum.
            mspf.UpdateGUI(MSPFps.GUIComponent.Clip);
            Destroy(other.gameObject); // Destroy the BulletUp object
        }

    }
}
