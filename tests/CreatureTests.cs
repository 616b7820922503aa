// The zombie, the spider, the cameras, the shadow and timed effects.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class CreatureTests
{
    [Fact]
    public void ZombiePatrolsSmallThenComesAtThePlayerAndAttacks()
    {
        Play.Load("Level01");
        Transform zombie = GameObject.Find("Zombie").transform, player = GameObject.Find("Player").transform;
        // The zombie starts at 0.1 scale in x. With the player 8 units away in x, the second frame
        // must bring it to full scale and start its move sound and animation.
        Assert.Equal(0.1f, zombie.localScale.x);
        player.position = zombie.position + new Vector3(8, 0, 0);
        Application.Frame();
        Assert.Equal(1, zombie.eulerAngles.y, 3);
        string shown = Play.Output(() => Application.Frame());
        Assert.Equal(1, zombie.localScale.x);
        Assert.Contains("sound: ZombieMove", shown);
        Assert.True(zombie.gameObject.animation.IsPlaying("move"));
        // They start 8 apart and are 7.8 apart after that frame, so the zombie closed 0.2 units in
        // one frame.
        Assert.Equal(7.8f, Vector3.Distance(zombie.position, player.position), 3);

        while (Vector3.Distance(zombie.position, player.position) >= 2.5f) Application.Frame();
        int health = Play.Player.Health;
        // Three frames within 2.5 units must cost exactly 3 health and print the attack line three
        // times, one hit per frame. Split yields one more piece than there are matches, hence the
        // minus one.
        shown = Play.Output(() => Application.Frame(3));
        Assert.Equal(health - 3, Play.Player.Health);
        Assert.Equal(3, shown.Split("player: a spider attacks").Length - 1);
        Assert.True(zombie.gameObject.animation.IsPlaying("attack2"));
    }

    [Fact]
    public void SpiderWaitsForTheGroundThenWalksUpAndDrainsThePlayer()
    {
        Play.Load("Level01");
        Transform spider = GameObject.Find("Spider").transform, player = GameObject.Find("Player").transform;
        Animation body = spider.GetChild(0).gameObject.animation;
        // This Contains overload takes IsPlaying as a predicate, so it passes when at least one of
        // the three clips is playing.
        Assert.Contains(new[] { "idle", "attack1", "attack2" }, body.IsPlaying);
        // The spider is lifted 3 units and set 6 units in x from the player, so it must land
        // before it walks.
        spider.position = new Vector3(16, 3, 0);
        player.position = new Vector3(10, 0, 0);
        Application.Frame();
        Assert.False(body.IsPlaying("walk1"));
        while (spider.position.y > 0) Application.Frame();
        Application.Frame();
        Assert.True(body.IsPlaying("walk1"));
        float distance = Vector3.Distance(spider.position, player.position);
        Application.Frame();
        // One walking frame must shorten the gap by exactly 0.03.
        Assert.Equal(distance - 0.03f, Vector3.Distance(spider.position, player.position), 4);

        while (Vector3.Distance(spider.position, player.position) >= 2.5f) Application.Frame();
        // playLife is a static read before and after two attack frames: a drop of 0.16 is 0.08 per
        // frame, alongside one health point per frame.
        float life = enemyController_R.playLife;
        int health = Play.Player.Health;
        Application.Frame(2);
        Assert.Equal(life - 0.16f, enemyController_R.playLife, 3);
        Assert.Equal(health - 2, Play.Player.Health);
        Assert.True(body.IsPlaying("attack1"));
    }

    [Fact]
    public void ZombieAndSpiderFallToPlayerBullets()
    {
        Play.Load("Level01");
        int scores = enemyController.scores;
        foreach (var (name, health) in new[] { ("Zombie", 20), ("Spider", 15) })
        {
            GameObject monster = GameObject.Find(name);
            // shot runs from 1 to health - 1, which is 19 shots for the zombie and 14 for the
            // spider, each leaving a Fire clone. The next shot is the one that kills.
            for (int shot = 1; shot < health; shot++)
            {
                Scenes.Shoot(monster.transform.position);
                Application.Frame();
            }
            // This counts every Fire clone in the scene, so on the spider's pass it holds only if
            // the zombie's fires expired during the one-second wait that ends its pass.
            Assert.Equal(health - 1, Object.FindObjectsOfType<AutoDestroy>().Count(e => e.gameObject.name == "Fire(Clone)"));
            Assert.Null(GameObject.Find("Explosion(Clone)"));
            Scenes.Shoot(monster.transform.position);
            // Two frames let the killing shot land, the monster be removed and its explosion
            // appear.
            Application.Frame(2);
            Assert.Null(GameObject.Find(name));
            Assert.NotNull(GameObject.Find("Explosion(Clone)"));
            Play.Seconds(1);
        }
        Assert.Equal(scores + 1, enemyController.scores);
    }

    [Fact]
    public void IntroCameraStartsAtItsPoseAndPans()
    {
        Play.Load("Level01");
        Transform camera = Camera.main.transform;
        Assert.Equal(new Vector3(20, 80, 0).ToString(), RoundedEuler(camera));
        Vector3 start = camera.localPosition;
        // The camera starts from -11.95285 and -7.734857 in local x and z. It has already taken
        // one 1/60-second step of a pan at 2.5 units a second in x and 1 in z by the time Load
        // returns.
        Assert.Equal(-11.95285f + 2.5f / 60, start.x, 4);
        Assert.Equal(-7.734857f + 1f / 60, start.z, 4);
        Play.Seconds(1);
        Assert.Equal(start.x + 2.5f, camera.localPosition.x, 3);
        Assert.Equal(start.z + 1, camera.localPosition.z, 3);
        Play.Seconds(8);
        Assert.InRange(camera.localPosition.x, 4.21f, 4.26f);
        Assert.InRange(camera.localPosition.z, -1.34f, -1.3f);
    }

    /// <summary>
    /// Rounds each local euler angle to whole degrees, so small float error, such as 79.99998 for
    /// 80, still matches the expected string.
    /// </summary>
    static string RoundedEuler(Transform t)
    {
        Vector3 e = t.localEulerAngles;
        return new Vector3(MathF.Round(e.x), MathF.Round(e.y), MathF.Round(e.z)).ToString();
    }

    [Fact]
    public void ViewportCameraFramesTheCornersOfTheMainCamera()
    {
        Play.Load("Level01");
        Play.Seconds(1);
        Camera viewport = GameObject.Find("Viewport Camera").GetComponent<Camera>();
        Rect r = viewport.rect;
        // The corners sit 1 unit either side of the main camera's axis, 5 ahead: 0.4 of a 60° view.
        float height = 0.4f / (2 * MathF.Tan(30 * Mathf.Deg2Rad));
        Assert.Equal(height, r.height, 4);
        Assert.Equal(height * Screen.height / Screen.width, r.width, 4);
        Assert.Equal(0.5f, r.x + r.width / 2, 4);
        Assert.Equal(0.5f, r.y + r.height / 2, 4);
        Assert.Equal(r.height, viewport.orthographicSize);
    }

    [Fact]
    public void ShadowHangsAboveItsSoldierAndEffectsExpire()
    {
        Play.Load("Level01");
        Play.Seconds(2.5f);
        Transform soldier = Play.Soldiers()[0].transform, shadow = soldier.Find("Shadow");
        // The shadow must sit 3.5 above the first soldier and face straight down.
        Assert.Equal(soldier.position.y + 3.5f, shadow.position.y, 4);
        Assert.Equal(0, Vector3.Distance(new Vector3(0, -1, 0), shadow.forward), 4);
        // The shot at (0, 5, 0) must outlive 0.45 seconds and be gone by 0.55, when its
        // AutoDestroy is no longer among the components found.
        GameObject bullet = Scenes.Shoot(new Vector3(0, 5, 0));
        Play.Seconds(0.45f);
        Assert.Contains(bullet.GetComponent<AutoDestroy>(), Object.FindObjectsOfType<AutoDestroy>());
        Play.Seconds(0.1f);
        Assert.DoesNotContain(bullet.GetComponent<AutoDestroy>(), Object.FindObjectsOfType<AutoDestroy>());
    }
}
