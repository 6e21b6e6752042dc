// The host's part: builds each scene as its scene file would, feeds the player's mouse from
// standard input (mouse X, click, wait N) and prints what the screen would show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Each name's position in this array is its buildIndex, and SceneManager.LoadScene only accepts
// names listed here; any other name is logged and nothing loads.
SceneManager.buildOrder = new[] { "_TitleScene", "_LosingScene", "_Level1", "_Level2" };
// Engine.Load clears the old objects and then calls Build with the scene's name, both for this
// first load and for every load a scene requests during a frame.
SceneManager.sceneBuilder = Build;
Engine.Load("_TitleScene");
for (string line; (line = Console.ReadLine()) != null;)
{
    // The appended 1 gives a bare command its argument, so "wait" becomes "wait 1". An empty line
    // becomes "1", which matches no command and still runs one frame.
    var words = (line + " 1").Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // This lookup comes before the command is handled because Find sees only active objects in the
    // current scene. As built here, only the title scene has a PlayButton, so a click presses the
    // button there and becomes a mouse press in the levels.
    var button = GameObject.Find("PlayButton");
    if (words[0] == "mouse") Input.mousePosition = new Vector3(float.Parse(words[1]), 0, 0);
    else if (words[0] == "click" && button != null) button.GetComponent<SceneLoader>().LoadScene(0);
    else if (words[0] == "click") Input.leftButtonDown = true;
    // Every command except wait runs one frame; "wait 5" runs five frames and "wait 0" runs none.
    for (int i = words[0] == "wait" ? int.Parse(words[1]) : 1; i > 0; i--) Engine.RunFrame();
    Console.WriteLine(SceneManager.GetActiveScene().name + string.Concat(Engine.objects.Select(Show)));
}

// The checks run in order, so an object with a Text shows its text whatever else it holds. Objects
// that match no case add nothing to the line.
string Show(GameObject o) =>
    o.GetComponent<Text>() is Text text ? $" {o.name}={text.text}"
    : o.GetComponent<PCShip>() is PCShip ship ? $" ship={o.transform.position.x:0.0} health={ship.health}"
    : o.name is "EnemyShip" or "EnemySaucer" ? $" {o.name}={o.transform.position.x:0.0}"
    : "";

void Build(string scene)
{
    if (scene == "_TitleScene")
    {
        Add<Text>("HighScore").gameObject.AddComponent<PlayerHighScore>();
        Add<SceneLoader>("PlayButton").sceneToLoad = "_Level1";
        return;
    }
    if (scene == "_LosingScene")
    {
        Add<DeathScreen>("DeathScreen");
        Add<Text>("PlayerScore").gameObject.AddComponent<PlayerScore>();
        return;
    }
    Add<Camera>("Main Camera").transform.position = new Vector3(0, 0, -50);
    Add<Text>("Score");
    Add<Text>("HighScore").gameObject.AddComponent<PlayerHighScore>();
    var ship = Body<PCShip>("Player", false, 0, -20);
    ship.BulletPrefab = Body<PlayerBullet>("PlayerBullet", false).gameObject;
    ship.BulletPrefab.GetComponent<PlayerBullet>().thrust = 40;
    var bullet = Body<Bullet>("Bullet", true).gameObject;
    // Prefabs are kept inactive, so that only their copies play.
    ship.BulletPrefab.SetActive(false);
    bullet.SetActive(false);
    var holder = Add<EnemyShipHolder>("EnemyShipHolder", 0, 10).transform;
    for (int i = 0; i < 12; i++)
    {
        // The enemies form two rows of six. i % 6 * 3 - 7.5 gives x from -7.5 to 7.5 in steps of
        // 3, and i / 6 puts the rows at y 10 and 15; for example, i = 7 lands at (-4.5, 15).
        var enemy = Add<EnemyShip>("EnemyShip", i % 6 * 3 - 7.5f, 10 + i / 6 * 5);
        // SetParent keeps the world position, so each ship stays where it was placed and from then
        // on moves with the holder.
        enemy.transform.SetParent(holder);
        enemy.BulletPrefab = bullet;
    }
    Add<EnemySaucer>("EnemySaucer", 0, 25);
}

T Add<T>(string name, float x = 0, float y = 0) where T : Component, new()
{
    var go = new GameObject(name);
    go.transform.position = new Vector3(x, y, 0);
    return go.AddComponent<T>();
}

T Body<T>(string tag, bool gravity, float x = 0, float y = 0) where T : Component, new()
{
    var body = Add<T>(tag, x, y);
    body.gameObject.tag = tag;
    body.gameObject.AddComponent<Rigidbody>().useGravity = gravity;
    return body;
}
