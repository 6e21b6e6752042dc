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
        // An impulse on all three axes, so the bullet also drifts sideways and in depth.
        rb.AddForce(thrust, thrust, thrust, ForceMode.Impulse);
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
