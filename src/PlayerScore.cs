using UnityEngine;
using UnityEngine.UI;

public class PlayerScore : MonoBehaviour
{
    public static int score = 1000;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Shows the static score every frame; enemy kills change the "Score" text instead.
        GetComponent<Text>().text = score.ToString();
    }
}
