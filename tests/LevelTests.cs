// Waves, the counter and the result, soldiers, their damage and death, and both kinds of bullet.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests
{
    /// <summary>
    /// Each array gives the soldier count of successive waves. Level01's six waves sum to 15, the
    /// total the counter shows in ClearingTheLevelFadesInAndLoadsWin.
    /// </summary>
    [Theory]
    [InlineData("Level01", new[] { 3, 2, 3, 2, 3, 2 })]
    [InlineData("Level02", new[] { 4, 2, 3, 4, 2, 3, 4, 3 })]
    [InlineData("Level03", new[] { 4, 3, 3, 4, 3, 3, 4, 3 })]
    [InlineData("Level04", new[] { 4, 3, 3, 4, 3, 3, 4, 3 })]
    public void WavesComeInTheLevelsOrder(string level, int[] waves)
    {
        Play.Load(level);
        // No soldiers at 1.9 seconds and some at 2.1 pins the first wave's arrival between the
        // two.
        Play.Seconds(1.9f);
        Assert.Empty(Play.Soldiers());
        Play.Seconds(0.2f);
        SpawnManager spawn = SpawnManager._instance;
        // Level01 takes its first wave from monsterSpawnArray3 and the other levels from
        // monsterSpawnArray. The spawned enemies' x positions must match the spawn points one for
        // one and in order.
        EnemySpawn[] first = level == "Level01" ? spawn.monsterSpawnArray3 : spawn.monsterSpawnArray;
        Assert.Equal(first.Select(s => s.transform.position.x), spawn.enemyList.Select(e => e.transform.position.x));
        for (int wave = 0; wave < waves.Length; wave++)
        {
            Assert.Equal(waves[wave], Play.Soldiers().Length);
            // After every soldier is killed, 2.9 seconds must clear the bodies, and the Victory
            // sound may play in that stretch only after the last wave. 0.4 seconds later the next
            // wave must be in place, 3.3 seconds after the kills.
            Play.KillSoldiers();
            string shown = Play.Output(() => Play.Seconds(2.9f));
            Assert.Empty(Play.Soldiers());
            Assert.Equal(wave == waves.Length - 1, shown.Contains("sound: Victory"));
            Play.Seconds(0.4f);
        }
    }

    [Fact]
    public void ClearingTheLevelFadesInAndLoadsWin()
    {
        Play.Load("Level01");
        GameManager game = GameObject.Find("Wall").GetComponent<GameManager>();
        // The left number counts down to 0 as enemies die; the 15 on both sides is the sum of
        // Level01's waves, 3+2+3+2+3+2.
        Assert.Equal("15 | 15", game.enemyNum.text);
        // levelNames is cleared so the Level1 read afterwards must have been set by clearing the
        // level.
        Tags.levelNames = null;
        // Firing every 0.2 seconds until the left number reaches 0 kills all 15.
        while (game.enemyNum.text != "0 | 15")
        {
            Scenes.Fire();
            Play.Seconds(0.2f);
        }
        Assert.Equal("Level1", Tags.levelNames);
        Play.Seconds(1);
        // One second after clearing, the Bg sprite must be more than half opaque. Within 2.1
        // seconds more, the output must show the interstitial ad line directly followed by loading
        // Win.
        Assert.True(GameObject.Find("Bg").GetComponent<UISprite>().color.a > 0.5f);
        string shown = Play.Output(() => Play.Seconds(2.1f));
        Assert.Contains("ads: interstitial\nscene: Win", shown);
    }

    [Fact]
    public void PlayerWornDownPlaysEndSoundAndLoadsLost()
    {
        Play.Load("Level02");
        // With health set to 3, frames run until it reaches 1 with no end sound. The next frame
        // must start EndSound and record Level2, and the sound must have stopped 1.1 seconds
        // later.
        Play.Player.Health = 3;
        string shown = Play.Output(() => { while (Play.Player.Health > 1) Application.Frame(); });
        Assert.DoesNotContain("sound: EndSound", shown);
        AudioSource end = GameObject.Find("EndSound").audio;
        Application.Frame();
        Assert.True(end.isPlaying);
        Assert.Equal("Level2", Tags.levelNames);
        Play.Seconds(1.1f);
        Assert.False(end.isPlaying);
        // The Lost scene must follow within two more seconds, straight after the interstitial ad
        // line.
        shown = Play.Output(() => Play.Seconds(2));
        Assert.Contains("ads: interstitial\nscene: Lost", shown);
    }

    [Fact]
    public void SoldiersFallFaceChaseAndAttack()
    {
        Play.Load("Level01");
        // At 2.1 seconds the new soldiers are still above ground. By 3.3 all stand at height 0,
        // and by 3.8 each faces the origin to within 0.001 and stands 10 to 11.5 units from it.
        Play.Seconds(2.1f);
        ATKAndDamage[] soldiers = Play.Soldiers();
        Assert.All(soldiers, s => Assert.True(s.transform.position.y > 0));
        Play.Seconds(1.2f);
        Assert.All(soldiers, s => Assert.Equal(0, s.transform.position.y));
        Play.Seconds(0.5f);
        Assert.All(soldiers, s => Assert.True(Vector3.Distance(s.transform.forward, (Vector3.zero - s.transform.position).normalized) < 1e-3f));
        Assert.All(soldiers, s => Assert.InRange(s.transform.position.magnitude, 10, 11.5f));

        int health = Play.Player.Health;
        // Frames run until the player has lost 3 health. By then every soldier must be within 2.9
        // to 3 units of the origin, and each weapon's sound must have played.
        string shown = Play.Output(() =>
        {
            while (Play.Player.Health > health - 3) Application.Frame();
        });
        Assert.Equal(health - 3, Play.Player.Health);
        Assert.All(soldiers, s => Assert.InRange(s.transform.position.magnitude, 2.9f, 3));
        Assert.Contains("sound: Spitfire", shown);
        Assert.Contains("sound: AssaultShot", shown);
        Assert.Contains("sound: ShotgunShot", shown);
        // The shotgun soldier must be in BossAttack02 on layer 0. The assault soldier's muzzle
        // flash shows while two enemy bullets fly, and the flash must be hidden 0.05 seconds
        // later.
        Assert.True(GameObject.Find("Sci-fi Soldier_Shotgun(Clone)").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("BossAttack02"));
        Transform muzzle = GameObject.Find("Sci-fi Soldier_Assault(Clone)").transform.Find("AssaultGun/muzzle");
        Assert.True(muzzle.renderer.enabled);
        Assert.Equal(2, Object.FindObjectsOfType<Bullet>().Length);
        Play.Seconds(0.05f);
        Assert.False(muzzle.renderer.enabled);
        // The Semicircle01 effect must appear between 0.05 and 0.55 seconds later, and 1.5 seconds
        // more must bring the total loss to 6 health.
        Assert.Null(GameObject.Find("Semicircle01(Clone)"));
        Play.Seconds(0.5f);
        Assert.NotNull(GameObject.Find("Semicircle01(Clone)"));
        Play.Seconds(1.5f);
        Assert.Equal(health - 6, Play.Player.Health);

        // Fallen soldiers still in range until they are removed do not hurt the player.
        Play.KillSoldiers();
        Play.Seconds(2.4f);
        Assert.Equal(health - 6, Play.Player.Health);
    }
}

public class DamageTests
{
    /// <summary>
    /// Looks only at layer 0 of the soldier's Animator and compares the current state's name.
    /// </summary>
    static bool InState(GameObject soldier, string state)
    {
        return soldier.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    [Fact]
    public void SoldiersTakeDamageThenDieAndLeaveAnAward()
    {
        Play.Load("Level01");
        Play.Seconds(2.1f);
        GameObject fire = GameObject.Find("Sci-fi Soldier_Fire(Clone)"), assault = GameObject.Find("Sci-fi Soldier_Assault(Clone)");
        GameObject[] both = { fire, assault };
        int kills = GameManager.killCount;
        // Both soldiers are shot in one frame. Each must be left with 70 hp and enter
        // BossDamage01, and the damage sound must play twice, once per soldier.
        string shown = Play.Output(() => { foreach (GameObject s in both) Scenes.Shoot(s.transform.position); Application.Frame(); });
        Assert.All(both, s => Assert.Equal(70, s.GetComponent<ATKAndDamage>().hp));
        Assert.All(both, s => Assert.True(InState(s, "BossDamage01")));
        Assert.Equal(2, shown.Split("sound: SoldierDamage").Length - 1);

        shown = Play.Output(() =>
        {
            // Three more shots, 0.2 seconds apart and four in all, must kill both. Each then
            // enters BossDeath01 with its CharacterController off, both leave enemyList and
            // killCount rises by 2, yet the death sound plays only once in this stretch.
            for (int shot = 0; shot < 3; shot++)
            {
                Play.Seconds(0.2f);
                foreach (GameObject s in both) Scenes.Shoot(s.transform.position);
                Application.Frame();
            }
        });
        Assert.All(both, s => Assert.True(InState(s, "BossDeath01")));
        Assert.All(both, s => Assert.False(s.GetComponent<CharacterController>().enabled));
        Assert.DoesNotContain(fire, SpawnManager._instance.enemyList);
        Assert.DoesNotContain(assault, SpawnManager._instance.enemyList);
        Assert.Equal(kills + 2, GameManager.killCount);
        Assert.Equal(1, shown.Split("sound: SoldierDeath").Length - 1);

        // Two pickups must appear between 0.45 and 0.55 seconds after the deaths, one 0.3 above
        // the assault soldier's height. The next 0.5 seconds must print only a second death sound,
        // and a Hit_target effect must be present.
        Play.Seconds(0.45f);
        Assert.Empty(Pickups());
        Play.Seconds(0.1f);
        Assert.Equal(2, Pickups().Length);
        Assert.Contains(Pickups(), p => p.transform.position.y == assault.transform.position.y + 0.3f);
        shown = Play.Output(() => Play.Seconds(0.5f));
        Assert.Equal("sound: SoldierDeath", shown.Trim());
        Assert.NotNull(GameObject.Find("Hit_target(Clone)"));
        // Both bodies must be gone within 1.5 seconds more.
        Play.Seconds(1.5f);
        Assert.Null(GameObject.Find("Sci-fi Soldier_Fire(Clone)"));
        Assert.Null(GameObject.Find("Sci-fi Soldier_Assault(Clone)"));
    }

    /// <summary>
    /// Finds pickups among all scene colliders by their tag, HealthUp or BulletUp.
    /// </summary>
    static Collider[] Pickups()
    {
        return Object.FindObjectsOfType<Collider>().Where(c => c.tag == "HealthUp" || c.tag == "BulletUp").ToArray();
    }

    /// <summary>
    /// One shot on the first soldier must leave 70 hp in Level01, 80 in Level02 and 90 in Level03.
    /// </summary>
    [Theory]
    [InlineData("Level01", 70)]
    [InlineData("Level02", 80)]
    [InlineData("Level03", 90)]
    public void PlayerBulletDamageFallsWithTheLevel(string level, float hp)
    {
        Play.Load(level);
        Play.Seconds(2.1f);
        ATKAndDamage soldier = Play.Soldiers()[0];
        Scenes.Shoot(soldier.transform.position);
        Application.Frame();
        Assert.Equal(hp, soldier.hp);
    }

    /// <summary>
    /// Places the named Resources prefab at (5, 0, 5), shoots that point for one frame and requires
    /// the clone to be gone. It returns the output so callers can read the HUD line.
    /// </summary>
    static string Pick(string pickup)
    {
        var at = new Vector3(5, 0, 5);
        Object.Instantiate(Resources.Load(pickup), at, Quaternion.identity);
        string shown = Play.Output(() => { Scenes.Shoot(at); Application.Frame(); });
        Assert.Null(GameObject.Find(pickup + "(Clone)"));
        return shown;
    }

    [Fact]
    public void HealthPickupHealsByLevelUpToTheMaximum()
    {
        Play.Load("Level01");
        // Level01 heals by 20, so 50 becomes 70, and 95 is capped at 100. In Level03 the gain is
        // 10, so 50 becomes 60.
        Play.Player.Health = 50;
        Assert.Contains("HUD: health 70", Pick("_HealthUp"));
        Play.Player.Health = 95;
        Pick("_HealthUp");
        Assert.Equal(100, Play.Player.Health);
        Play.Load("Level03");
        Play.Player.Health = 50;
        Pick("_HealthUp");
        Assert.Equal(60, Play.Player.Health);
    }

    [Fact]
    public void BulletPickupAddsClipsByLevelBelowTheMaximum()
    {
        Play.Load("Level02");
        MSPFps.Weapon weapon = Play.Player.CurrentWeapon;
        // In Level02 a pickup must show 5 clips and 150 bullets, and one taken at 6 clips must
        // still show 6 clips and 150. In Level04 a pickup leaves 4 clips and 120 bullets.
        Assert.Contains("HUD: clips 5, bullets 150", Pick("_BulletsUp"));
        weapon.NbClip = 6;
        Assert.Contains("HUD: clips 6, bullets 150", Pick("_BulletsUp"));
        Play.Load("Level04");
        Pick("_BulletsUp");
        Assert.Equal(4, Play.Player.CurrentWeapon.NbClip);
        Assert.Equal(120, Play.Player.CurrentWeapon.bulletleft);
    }

    [Fact]
    public void EnemyBulletsFlyAtTheirTargetAndGoOnTouch()
    {
        Play.Load("Level01");
        Play.Seconds(2.1f);
        // Takes the bullet prefab from the first SciFiSoldierOne and fires copies by hand, giving
        // each its target through SetTarget.
        GameObject prefab = Object.FindObjectsOfType<SciFiSoldierOne>()[0].bullet, player = GameObject.Find("Player");
        Func<Vector3, GameObject, GameObject> fire = (at, target) =>
        {
            var b = (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
            b.GetComponent<Bullet>().SetTarget(target);
            return b;
        };
        GameObject atPlayer = fire(new Vector3(8, 0, 8), player);
        GameObject shotDown = fire(new Vector3(6, 0, -6), player);
        GameObject soldier = Play.Soldiers()[0].gameObject;
        GameObject atSoldier = fire(soldier.transform.position + new Vector3(0, 0, 3), soldier);
        GameObject playerBullet = Scenes.Shoot(shotDown.transform.position);
        Play.Seconds(0.5f);
        // The bullet from (8, 0, 8) starts 8√2 ≈ 11.31 from the player and must be 5 closer after
        // 0.5 seconds, a speed of 10 units a second. The player's shot and the bullet it hit are
        // both gone, and so is the bullet fired from 3 units beside its soldier.
        Assert.Equal(8 * MathF.Sqrt(2) - 5, Vector3.Distance(atPlayer.transform.position, player.transform.position), 3);
        Assert.Null(GameObject.Find(playerBullet.name));
        Assert.DoesNotContain(shotDown, Object.FindObjectsOfType<Bullet>().Select(b => b.gameObject));
        Assert.DoesNotContain(atSoldier, Object.FindObjectsOfType<Bullet>().Select(b => b.gameObject));
        Play.Seconds(1);
        // At 1.5 seconds the bullet aimed at the player must still exist, and by 5.1 seconds no
        // enemy bullet may remain.
        Assert.Contains(atPlayer, Object.FindObjectsOfType<Bullet>().Select(b => b.gameObject));
        Play.Seconds(3.6f);
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
    }
}
