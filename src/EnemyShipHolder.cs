/*
 * Moves a parent of enemy ships as one group along x and steps it down 5 units after every second
 * edge bounce. Once no child ships remain, it loads the next scene in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyShipHolder : MonoBehaviour
{
    [Header("Set in Inspector")]
    public float speed = 1f;
    public float leftAndRightEdge = 10;
    public float chanceToChangeDirections = 0.1f;
    private int edgeTouches = 0;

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

        // The speed-sign test counts each bounce only once, even while the group stays past the
        // edge for several frames.
        if (pos.x < -leftAndRightEdge && speed < 0)
        {
            speed = Mathf.Abs(speed);
            edgeTouches++;
        } else if (pos.x > leftAndRightEdge && speed > 0)
        {
            speed = -Mathf.Abs(speed);
            edgeTouches++;
        }
        ShiftDown(pos);
        if(transform.childCount == 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }


    }

    private void FixedUpdate()
    {
    }

    void ShiftDown(Vector3 pos)
    {
        // The value of pos already includes this frame's x move, so only y is lowered.
        if (edgeTouches >= 2)
        {
            Debug.Log(pos.y);
            pos.y = pos.y - 5;
            edgeTouches = 0;
            this.transform.position = pos;
        }
    }
}
