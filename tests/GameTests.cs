using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        SceneManager.buildOrder = new[] { "_TitleScene", "_LosingScene", "_Level1", "_Level2" };
        Engine.Load("_Level1");
        // The score is static and survives scene loads, so it has to be reset here.
        PlayerHighScore.score = 1000;
    }

    static string Scene => SceneManager.GetActiveScene().name;

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.RunFrame();
    }

    static int Count(string name) => Engine.objects.Count(o => o.name == name);

    /// <summary>
    /// This matches the host's Add, but it also sets the tag. The object joins the active scene as
    /// soon as it is constructed.
    /// </summary>
    static T Make<T>(string name, float x = 0, float y = 0, string tag = "Untagged") where T : Component, new()
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The prefab is made inactive so that the engine gives it no messages or physics. Instantiate
    /// builds a new GameObject, so the copies start active.
    /// </summary>
    static GameObject Prefab<T>(string tag, bool gravity) where T : Component, new()
    {
        var prefab = Make<T>(tag, tag: tag).gameObject;
        prefab.AddComponent<Rigidbody>().useGravity = gravity;
        prefab.SetActive(false);
        return prefab;
    }

    static EnemyShip Enemy(float x, float y)
    {
        Make<Text>("Score");
        var ship = Make<EnemyShip>("EnemyShip", x, y);
        // The tests set this to 0 for a steady sweep and to 1 to expect a flip.
        ship.chanceToChangeDirections = 0;
        return ship;
    }

    static PCShip Player()
    {
        // The camera sits 10 units in front of the z = 0 plane, and the mouse starts at the
        // screen's centre. That centre maps to world x 0, because (400 - 400) times any unit is 0.
        Make<Camera>("Camera").transform.position = new Vector3(0, 0, -10);
        Input.mousePosition = new Vector3(Screen.width / 2f, 0, 0);
        return Make<PCShip>("Player", 0, -8, "Player");
    }

    // Runs a frame with a body of the tag resting on the target.
    static void Hit(Component target, string tag)
    {
        // The body has no gravity and no velocity, so it stays at distance 0 from the target and
        // touches it in this frame's Simulate.
        Make<Rigidbody>(tag, target.transform.position.x, target.transform.position.y, tag).useGravity = false;
        Frames(1);
    }

    [Fact]
    public void ShipFollowsMouseX()
    {
        var ship = Player();
        ship.transform.position = new Vector3(3, -8, 2);
        Input.mousePosition = new Vector3(700, 123, 0);
        Frames(1);
        // The mouse is 300 pixels right of centre, and each pixel is 10 * tan(30°) / 300 units.
        // The expected x is therefore 10 * tan(π/6), about 5.774, while y and z stay as set.
        Assert.Equal(10 * MathF.Tan(MathF.PI / 6), ship.transform.position.x, 3);
        Assert.Equal(-8, ship.transform.position.y);
        Assert.Equal(2, ship.transform.position.z);
    }

    [Fact]
    public void ClickFiresOneBulletStraightUp()
    {
        var ship = Player();
        ship.BulletPrefab = Prefab<PlayerBullet>("PlayerBullet", false);
        ship.BulletPrefab.GetComponent<PlayerBullet>().thrust = 20;
        Input.leftButtonDown = true;
        Frames(1);
        var bullet = GameObject.Find("PlayerBullet(Clone)").transform;
        // Simulate runs before Update, so a clone made in Update has not moved by the end of its
        // first frame.
        Assert.Equal(-8, bullet.position.y);
        Frames(20);
        Assert.Equal(1, Count("PlayerBullet(Clone)"));
        Assert.True(bullet.position.y > 0);
        Assert.Equal(0, bullet.position.x, 3);
        Assert.Equal(0, bullet.position.z, 3);
        Frames(150);
        // The test expects the bullet to have removed itself within these 150 frames.
        Assert.Equal(0, Count("PlayerBullet(Clone)"));
    }

    [Fact]
    public void EnemyShipSweepsFlipsAndFires()
    {
        var ship = Enemy(0, 0);
        ship.BulletPrefab = Prefab<Bullet>("Bullet", true);
        Frames(1);
        // This matches one 0.02 s frame at one unit per second.
        Assert.Equal(0.02f, ship.transform.position.x, 4);
        ship.chanceToChangeDirections = 1;
        Frames(1);
        Assert.Equal(0, ship.transform.position.x, 4);
        ship.chanceToChangeDirections = 0;
        // With the earlier two frames, this makes 290 frames, or 5.8 s, with no enemy bullet yet.
        Frames(288);
        Assert.Equal(0, Count("Bullet(Clone)"));
        Frames(20);
        var first = GameObject.Find("Bullet(Clone)");
        Frames(50);
        Assert.Equal(2, Count("Bullet(Clone)"));
        Frames(100);
        Assert.DoesNotContain(first, Engine.objects);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(-1)]
    public void EdgesTurnMoversBack(float side)
    {
        // Each mover starts just past x = ±10.01 and moves outward at speed ±1. After three
        // frames, each is expected back inside.
        var ship = Enemy(side * 10.01f, 0);
        var saucer = Make<EnemySaucer>("EnemySaucer", side * 10.01f, 25);
        saucer.chanceToChangeDirections = 0;
        var holder = Make<EnemyShipHolder>("EnemyShipHolder", side * 10.01f);
        // An empty holder counts as a cleared wave, as ClearedWaveLoadsNextScene shows, so this
        // child keeps the level from changing.
        new GameObject("Child").transform.SetParent(holder.transform);
        ship.speed = saucer.speed = holder.speed = side;
        Frames(3);
        foreach (Component mover in new Component[] { ship, saucer, holder })
            Assert.True(side * mover.transform.position.x < 10.01f);
    }

    [Theory]
    [InlineData(1000, 1000)]
    [InlineData(50, 100)]
    public void ThirdHitRemovesEnemyAndScores(int highScore, int expectedHighScore)
    {
        PlayerHighScore.score = highScore;
        var ship = Enemy(0, 0);
        var score = GameObject.Find("Score").GetComponent<Text>();
        score.text = "7";
        Frames(1);
        // The first frame is expected to reset the score text from "7" to "0".
        Assert.Equal("0", score.text);
        Hit(ship, "PlayerBullet");
        Hit(ship, "PlayerBullet");
        Assert.Equal(1, ship.health);
        // Each hitting body is expected to be removed by the hit that used it.
        Assert.Equal(0, Count("PlayerBullet"));
        Hit(ship, "PlayerBullet");
        Assert.Equal(0, Count("EnemyShip"));
        Assert.Equal("100", score.text);
        Assert.Equal(expectedHighScore, PlayerHighScore.score);
    }

    [Fact]
    public void PlayerSurvivesTwoHitsNotThree()
    {
        var ship = Player();
        Hit(ship, "Bullet");
        Hit(ship, "Bullet");
        Assert.Equal(1, ship.health);
        Assert.Equal(0, Count("Bullet"));
        // Two hits leave the level in place; the third requests "_LosingScene", which loads at the
        // end of that frame.
        Assert.Equal("_Level1", Scene);
        Hit(ship, "Bullet");
        Assert.Equal("_LosingScene", Scene);
    }

    [Theory]
    [InlineData(-26, "Untagged")]
    [InlineData(0, "Player")]
    public void EnemyLowOrTouchingPlayerLoses(float y, string touchedBy)
    {
        Hit(Enemy(0, y), touchedBy);
        Assert.Equal("_LosingScene", Scene);
    }

    [Fact]
    public void WaveCarriesShipsAndStepsDownOnEverySecondEdge()
    {
        var holder = Make<EnemyShipHolder>("EnemyShipHolder", 0.09f, 10);
        holder.leftAndRightEdge = 0.1f;
        var ship = Enemy(2, 10);
        ship.speed = 0;
        ship.transform.SetParent(holder.transform);
        Frames(1);
        // The ship's speed is 0, so its 0.02 of movement comes from the holder: position is the
        // parent's position plus localPosition. The holder's x of 0.11 is now past the 0.1 edge.
        Assert.Equal(2.02f, ship.transform.position.x, 3);
        Frames(4);
        Assert.Equal(10, holder.transform.position.y);
        Frames(10);
        // After ten more frames the wave has stepped down by 5.
        Assert.Equal(5, ship.transform.position.y);
    }

    [Fact]
    public void ClearedWaveLoadsNextScene()
    {
        var holder = Make<EnemyShipHolder>("EnemyShipHolder", 0, 10);
        var ship = Enemy(0, 10);
        ship.transform.SetParent(holder.transform);
        for (int i = 0; i < 3; i++) Hit(ship, "PlayerBullet");
        // Destroying the ship unparents it at the end of the frame, which leaves the holder with
        // no children. The next frame loads "_Level2".
        Frames(1);
        Assert.Equal("_Level2", Scene);
    }

    [Fact]
    public void SaucerFlipsAndFallsToThirdHit()
    {
        var saucer = Make<EnemySaucer>("EnemySaucer", 0, 25);
        saucer.chanceToChangeDirections = 1;
        Frames(1);
        // With the chance at 1, the saucer flips on its first frame and moves left by one 0.02
        // step.
        Assert.Equal(-0.02f, saucer.transform.position.x, 4);
        Hit(saucer, "PlayerBullet");
        Hit(saucer, "PlayerBullet");
        Assert.Equal(1, Count("EnemySaucer"));
        Hit(saucer, "PlayerBullet");
        Assert.Equal(0, Count("EnemySaucer"));
    }

    [Fact]
    public void ScoresShowInTheirTexts()
    {
        PlayerHighScore.score = 1234;
        PlayerScore.score = 77;
        // The Text is added after the script on the same object.
        var high = Make<PlayerHighScore>("HighScore").gameObject.AddComponent<Text>();
        var score = Make<PlayerScore>("PlayerScore").gameObject.AddComponent<Text>();
        Frames(1);
        Assert.Equal("1234", high.text);
        Assert.Equal("77", score.text);
    }

    [Fact]
    public void DeathScreenReturnsToTitleAfter20Frames()
    {
        Engine.Load("_LosingScene");
        Make<DeathScreen>("DeathScreen");
        Frames(20);
        Assert.Equal("_LosingScene", Scene);
        // The return happens on the 21st frame, about 0.42 s after the scene loaded.
        Frames(1);
        Assert.Equal("_TitleScene", Scene);
    }

    [Fact]
    public void ButtonLoadsItsScene()
    {
        var loader = Make<SceneLoader>("PlayButton");
        loader.sceneToLoad = "_Level2";
        // The argument 0 would name "_TitleScene" in buildOrder, but the test expects sceneToLoad
        // to decide the scene. The load waits for the end of the next frame.
        loader.LoadScene(0);
        Frames(1);
        Assert.Equal("_Level2", Scene);
    }
}
