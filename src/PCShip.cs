/*
 * Keeps the player ship under the mouse along x and fires a BulletPrefab copy on each left click.
 * When Bullet-tagged hits use up its health, it loads _LosingScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PCShip : MonoBehaviour
{
    public float fireRate = 1f;
    public float health = 3;
    public int score = 1;
    public GameObject BulletPrefab;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 mousePos = Input.mousePosition;
        Vector3 cameraPos = Camera.main.transform.position;
        // The depth is the camera's distance to the z = 0 plane, so the converted point lies on
        // that plane. For example, a camera at z -10 gives a depth of 10.
        mousePos.z = -cameraPos.z;

        Vector3 mouseInWorldCoords = Camera.main.ScreenToWorldPoint(mousePos);

        Vector3 pos = this.transform.position;
        pos.x = mouseInWorldCoords.x;

        this.transform.position = pos;

        if (Input.GetMouseButtonDown(0))
        {
            GameObject bullet = Instantiate(BulletPrefab);
            bullet.transform.position = transform.position;
        }
    }

    private void OnCollisionEnter(Collision coll)
    {
        GameObject collidedWith = coll.gameObject;
        if (collidedWith.tag == "Bullet")
        {
            ChangeHealth(-1);
            Destroy(collidedWith);
        }
    }

    void ChangeHealth(int amount)
    {
        if (health + amount <= 0)
        {//this ship is destroyed
            Debug.Log(health);
            SceneManager.LoadScene("_LosingScene");
            
        }else
        {
            health += amount;

            Debug.Log(health);
        }
        
    }
}
