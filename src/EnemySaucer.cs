/*
 * Moves a saucer back and forth along x and reverses it at random. Each hit from a
 * PlayerBullet-tagged object destroys that object and costs the saucer one health.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemySaucer : MonoBehaviour
{
    [Header("Set in Inspector")]
    public float speed = 1f;
    public float leftAndRightEdge = 10;
    public float chanceToChangeDirections = 0.1f;
    public float health = 3;
    public int score = 5000;

    // Start is called before the first frame update
    void Start()
    {
    
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;
        pos.x += speed * Time.deltaTime;
        transform.position = pos;

        // Setting the sign instead of flipping it keeps the saucer heading inward while it lingers
        // past an edge. For example, at x -10.2 with speed -1, speed becomes 1.
        if (pos.x < -leftAndRightEdge)
        {
            speed = Mathf.Abs(speed);
        } else if (pos.x > leftAndRightEdge)
        {
            speed = -Mathf.Abs(speed);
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
    }

    void ChangeHealth(int amount)
    {
        // The check runs before subtracting, so with health 3 the third hit destroys the saucer.
        if (health + amount <= 0)
        {//this saucer is destroyed
            Debug.Log("NPC DEAD");
            Destroy(this.gameObject);
            return;
        }
        health += amount;
        Debug.Log(health);
    }
}
