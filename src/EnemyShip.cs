/*
 * Drives one enemy ship that patrols along x like the saucer and fires BulletPrefab copies from
 * its own position on a repeating timer. It loads _LosingScene if it drops below bottomY or
 * touches the Player. A killing PlayerBullet hit adds 100 to the shared Score text and raises
 * PlayerHighScore.score when that total is higher.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnemyShip : MonoBehaviour
{
    public float speed = 1f;
    public float leftAndRightEdge = 10;
    public float chanceToChangeDirections = 0.1f;
    public float fireRate = 1f;
    public float health = 3;
    public int score = 100;
    public static float bottomY = -25;
    [Header("Set in Inspector")]
    public GameObject BulletPrefab;
    public Text scoreGT;

    // Start is called before the first frame update
    void Start()
    {
        
        // The first shot comes after 6 seconds. Shoot then reschedules itself every fireRate
        // seconds.
        Invoke("Shoot", 6f);
        // Needs an object named Score with a Text component. Its text is set to 0 here and later
        // parsed as an integer.
        GameObject scoreGO = GameObject.Find("Score");
        scoreGT = scoreGO.GetComponent<Text>();
        scoreGT.text = "0";

    }

    void Shoot()
    {
        GameObject bullet = Instantiate(BulletPrefab);
        bullet.transform.position = transform.position;
        Invoke("Shoot", fireRate);
    }
    void Update()
    {
        Vector3 pos = transform.position;
        pos.x += speed * Time.deltaTime;
        transform.position = pos;


        if (pos.x < -leftAndRightEdge)
        {
            speed = Mathf.Abs(speed);
        } else if (pos.x > leftAndRightEdge)
        {
            speed = -Mathf.Abs(speed);
        }

        if(transform.position.y < bottomY)
        {
            SceneManager.LoadScene("_LosingScene");
        }
    }

    private void FixedUpdate()
    {
        if(Random.value < chanceToChangeDirections)
        {
            speed *= -1;
        }
    }

    private void OnCollisionEnter(Collision coll)
    {
        GameObject collidedWith = coll.gameObject;
        if (collidedWith.tag == "PlayerBullet")
        {
            ChangeHealth(-1);
            Destroy(collidedWith);
        }
        if(collidedWith.tag == "Player")
        {
            SceneManager.LoadScene("_LosingScene");
        }
    }

    void ChangeHealth(int amount)
    {
        // With health 3, the third hit lands here. For example, a Score text of 400 becomes 500.
        if (health + amount <= 0)
        {//this ship is destroyed
            int newScore = int.Parse(scoreGT.text);
            newScore += 100;
            scoreGT.text = newScore.ToString();
            if(newScore > PlayerHighScore.score)
            {
                PlayerHighScore.score = newScore;
            }
            Destroy(this.gameObject);
        }else
        {
            health += amount;

            Debug.Log(health);
        }
        
    }
}
