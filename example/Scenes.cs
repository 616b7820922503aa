// The host's part of the game: builds each scene and the Resources assets that Unity would load from
// the project, with blank placeholders for art and sound, and fires for the player.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
    public const string Menu = "Menu";
    public static readonly string[] Levels = { "Level01", "Level02", "Level03", "Level04" };

    // Animator controller of the soldiers: parameter (bools as "Name=True") to state.
    static readonly System.Collections.Generic.Dictionary<string, string> SoldierStates = new System.Collections.Generic.Dictionary<string, string>
    {
        { "Walk=True", "BossRun01" }, { "Walk=False", "BossStand01" }, { "Idle=True", "BossStand01" },
        { "Attack1", "BossAttack01" }, { "Attack2", "BossAttack02" }, { "Damage", "BossDamage01" }, { "Dead=True", "BossDeath01" },
    };

    static GameObject playerBullet;

    public static void Register()
    {
        if (playerBullet != null) return;
        Application.RegisterScene(Menu, BuildMenu);
        Application.RegisterScene("SelectLevel", BuildSelectLevel);
        for (int i = 0; i < Levels.Length; i++)
        {
            int level = i + 1;
            Application.RegisterScene(Levels[i], () => BuildLevel(level));
        }
        Application.RegisterScene("Win", BuildResult);
        Application.RegisterScene("Lost", BuildResult);
        Resources.Register("Hit_target", Effect("Hit_target"));
        Resources.Register("Semicircle01", Effect("Semicircle01"));
        Resources.Register("_HealthUp", Pickup("_HealthUp", "HealthUp"));
        Resources.Register("_BulletsUp", Pickup("_BulletsUp", "BulletUp"));
        // The player kit's bullet: a trigger that the host puts where the player shoots.
        playerBullet = GameObject.Asset("PlayerBullet");
        playerBullet.tag = "playerBullet";
        playerBullet.AddComponent<Collider>().isTrigger = true;
        playerBullet.AddComponent<PlayerBullet>();
        playerBullet.AddComponent<AutoDestroy>().m_timer = 0.5f;
        Resources.Register("PlayerBullet", playerBullet);
    }

    // The player's shot at a point: a player bullet placed there.
    public static GameObject Shoot(Vector3 at)
    {
        return (GameObject)Object.Instantiate(playerBullet, at, Quaternion.identity);
    }

    // Shoots the nearest living soldier, else the nearest pickup, else the nearest zombie or spider.
    public static GameObject Fire()
    {
        Vector3 player = GameObject.Find("Player").transform.position;
        var groups = new[]
        {
            Object.FindObjectsOfType<ATKAndDamage>().Where(s => s.hp > 0).Select(s => s.gameObject),
            Object.FindObjectsOfType<Collider>().Where(c => c.tag == "HealthUp" || c.tag == "BulletUp").Select(c => c.gameObject),
            Object.FindObjectsOfType<enemyController>().Select(e => e.gameObject).Concat(Object.FindObjectsOfType<enemyController_R>().Select(e => e.gameObject)),
        };
        foreach (var group in groups)
        {
            GameObject target = group.OrderBy(g => Vector3.Distance(g.transform.position, player)).FirstOrDefault();
            if (target == null) continue;
            Shoot(target.transform.position);
            return target;
        }
        return null;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static void Button(string name, UnityEngine.Events.UnityAction handler)
    {
        new GameObject(name).AddComponent<Button>().onClick.AddListener(handler);
    }

    static void Ads()
    {
        new GameObject("AdMobUIManager").AddComponent<AdMobUIManager>();
    }

    static GameObject Effect(string name)
    {
        var effect = GameObject.Asset(name);
        effect.AddComponent<AutoDestroy>();
        return effect;
    }

    static GameObject Pickup(string name, string tag)
    {
        var pickup = GameObject.Asset(name);
        pickup.tag = tag;
        pickup.AddComponent<Collider>().isTrigger = true;
        return pickup;
    }

    static void BuildMenu()
    {
        Ads();
        var ui = new GameObject("UI").AddComponent<UIController>();
        Button("Start", ui.OnStartGameBtnClick);
        Button("SelectLevel", ui.OnSelectLevelBtnClick);
        new GameObject("Music").AddComponent<DontDestroyObj>();
        Make("Player", null, 0, 1, -6).tag = Tags.player;
        Make("Sci-fi Soldier", null, 2, 0, 0).AddComponent<SciFiSoldier_Menu>();
    }

    static void BuildSelectLevel()
    {
        Ads();
        var select = new GameObject("Levels").AddComponent<SelectLevel>();
        Button("Level1", select.OnSelectLevelOneBtnClick);
        Button("Level2", select.OnSelectLevelTwoBtnClick);
        Button("Level3", select.OnSelectLevelThreeBtnClick);
        Button("Level4", select.OnSelectLevelFourBtnClick);
    }

    static void BuildResult()
    {
        Ads();
        var ui = new GameObject("UI").AddComponent<UIController>();
        Button("Retry", ui.OnRetryBtnClick);
        Button("Next", ui.OnNextBtnClick);
        Button("SelectLevel", ui.OnSelectLevelBtnClick);
    }

    static void BuildLevel(int level)
    {
        Ads();
        var player = Make("Player");
        player.tag = Tags.player;
        player.AddComponent<CharacterController>();
        var kit = player.AddComponent<MSPFps>();
        kit.CurrentWeapon = new MSPFps.Weapon { NbClip = 3, MaxNbrClip = 6, bulletperClip = 30, bulletleft = 90 };
        var game = new GameObject("Wall").AddComponent<GameManager>();
        game.levelName = "Level" + level;
        game.enemyNum = new GameObject("EnemyNum").AddComponent<UILabel>();
        new GameObject("EndSound").AddComponent<AudioSource>().clip = Clip("EndSound");
        new GameObject("Bg").AddComponent<UISprite>().color = new Color(0, 0, 0, 0);

        var bullet = GameObject.Asset("Bullet");
        bullet.tag = "bullet";
        bullet.AddComponent<Collider>().isTrigger = true;
        bullet.GetComponent<Collider>().radius = 0.1f;
        bullet.AddComponent<Bullet>();
        var fire = Soldier("Sci-fi Soldier_Fire").AddComponent<SciFiSoldier>();
        fire.hitPlayerClip = Clip("FireHit");
        fire.spitfireClip = Clip("Spitfire");
        var assault = Soldier("Sci-fi Soldier_Assault").AddComponent<SciFiSoldierOne>();
        assault.bullet = bullet;
        assault.hitPlayerClip = Clip("AssaultShot");
        var shotgun = Soldier("Sci-fi Soldier_Shotgun").AddComponent<SciFiSoldierTwo>();
        shotgun.bullet = bullet;
        shotgun.hitPlayerClip = Clip("ShotgunShot");
        GameObject[] kinds = { fire.gameObject, assault.gameObject, shotgun.gameObject };

        // Nine spawners on a circle of 12 around the player, each kind in turn, a little above the ground.
        var spawn = new GameObject("SpawnManager").AddComponent<SpawnManager>();
        spawn.victoryClip = Clip("Victory");
        int k = 0;
        Func<int, EnemySpawn[]> spawners = count => Enumerable.Range(0, count).Select(i =>
        {
            float angle = k * 40 * Mathf.Deg2Rad;
            var s = Make("EnemySpawn" + k, null, 12 * MathF.Sin(angle), 0.5f, 12 * MathF.Cos(angle)).AddComponent<EnemySpawn>();
            s.prefab = kinds[k++ % kinds.Length];
            return s;
        }).ToArray();
        spawn.monsterSpawnArray = spawners(4);
        spawn.monsterSpawnArray2 = spawners(2);
        spawn.monsterSpawnArray3 = spawners(3);

        var zombie = Make("Zombie", null, 0, 0, -16);
        zombie.AddComponent<CharacterController>();
        zombie.AddComponent<AudioSource>();
        Clips(zombie.AddComponent<Animation>(), "move", "attack2", "die");
        var zombieScript = zombie.AddComponent<enemyController>();
        zombieScript.fireEffect = Effect("Fire");
        zombieScript.explosion = Effect("Explosion");
        zombieScript.soundZombieMove = Clip("ZombieMove");

        var spider = Make("Spider", null, 16, 0, 0);
        spider.AddComponent<CharacterController>();
        spider.AddComponent<AudioSource>();
        Clips(Make("SpiderBody", spider.transform).AddComponent<Animation>(), "idle", "attack1", "attack2", "walk1", "die");
        var spiderScript = spider.AddComponent<enemyController_R>();
        spiderScript.fireEffect = Effect("Fire");
        spiderScript.explosion = Effect("Explosion");
        spiderScript.soundZombieMove = Clip("SpiderMove");

        var main = new GameObject("Main Camera");
        main.tag = "MainCamera";
        main.AddComponent<Camera>();
        main.AddComponent<CameraController>();
        var viewport = new GameObject("Viewport Camera");
        viewport.AddComponent<Camera>();
        var corners = viewport.AddComponent<UIViewport>();
        corners.topLeft = Make("TopLeft", main.transform, -1, 1, 5).transform;
        corners.bottomRight = Make("BottomRight", main.transform, 1, -1, 5).transform;
    }

    static void Clips(Animation animation, params string[] names)
    {
        foreach (string name in names) animation.AddClip(new AnimationClip { length = 1 }, name);
    }

    // A soldier prefab: its health script, controller, animator, gun and shadow; the caller adds its brain.
    static GameObject Soldier(string name)
    {
        var soldier = GameObject.Asset(name);
        soldier.tag = Tags.sciFiSoldier;
        soldier.AddComponent<CharacterController>();
        soldier.AddComponent<Animator>().controller = SoldierStates;
        var health = soldier.AddComponent<SciFiSoldierATKAndDamage>();
        health.deathClip = Clip("SoldierDeath");
        health.DamageClip = Clip("SoldierDamage");
        var gun = Make("AssaultGun", soldier.transform, 0.3f, 1.2f, 0.6f);
        Make("bulletSpawn", gun.transform, 0, 0, 0.5f);
        Make("muzzle", gun.transform, 0, 0, 0.5f).AddComponent<MeshRenderer>();
        Make("Shadow", soldier.transform).AddComponent<ShadowController>();
        return soldier;
    }
}
