using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
    public static float topY = 40;
    public float thrust = 1f;
    public Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.AddForce(0, thrust, 0, ForceMode.Impulse);
    }

    // Update is called once per frame
    void Update()
    {
        // Player bullets that miss are removed above topY.
        if(transform.position.y > topY)
        {
            Destroy(this.gameObject);
        }
        
    }
}
