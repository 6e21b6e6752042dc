using UnityEngine;

public class Bullet : MonoBehaviour
{
    /// <summary>
    /// Static, so every bullet shares one cutoff; changing it affects all live bullets.
    /// </summary>
    public static float bottomY = -30f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
         // Enemy bullets fall downward, so they are removed once they drop below the cutoff.
         if(transform.position.y < bottomY)
        {
            Destroy(this.gameObject);
        }
    }
}
