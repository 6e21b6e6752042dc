using UnityEngine;
using UnityEngine.UI;

public class PlayerHighScore : MonoBehaviour
{
    public static int score = 1000;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Redrawn every frame from the static value, so any script's change shows up at once.
        GetComponent<Text>().text = score.ToString();
    }
}
